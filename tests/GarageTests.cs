using System.IO;
using UnityEngine;
using Xunit;

public class GarageTests : GameTest {
	const float GarageX = 1190, GarageY = 56, BuyX = 937, BuyY = 381;

	[Fact]
	public void StartShowsMoneyAndPlay() {
		PlayerPrefs.SetInt("money", 2500);
		Load(0);
		Run(1);
		Assert.Equal("$ 2500", ScreenText);
		Assert.Contains(GUI.screen, d => d.image == Scenes.Garage.playButtonTexture);
	}

	[Fact]
	public void BuyTakesThePriceWhenMoneyCoversIt() {
		PlayerPrefs.SetInt("money", 3000);
		Load(0);
		Click(GarageX, GarageY);
		Click(503, 531);
		Assert.Equal("$ 3000 | $ 3000 | Reifen | 0 / 10 | $ 1000", ScreenText);
		Click(BuyX, BuyY);
		Assert.Equal("$ 2000 | $ 2000 | Reifen | 1 / 10 | $ 2000", ScreenText);
		Assert.Contains("Reifen=1", File.ReadAllText(PlayerPrefs.file));
		Click(BuyX, BuyY);
		Assert.Equal("$ 0 | $ 0 | Reifen | 2 / 10 | $ 3000", ScreenText);
		// Refused without money.
		Click(BuyX, BuyY);
		Assert.Equal("$ 0 | $ 0 | Reifen | 2 / 10 | $ 3000", ScreenText);
		Assert.Equal(2, PlayerPrefs.GetInt("Reifen", 0));
		Assert.Equal(0, PlayerPrefs.GetInt("money", -1));
	}

	[Fact]
	public void UpgradeStopsAtTen() {
		PlayerPrefs.SetInt("money", 20000);
		PlayerPrefs.SetInt("Motor", 9);
		Load(0);
		Click(GarageX, GarageY);
		Click(229, 531);
		Assert.Equal("$ 20000 | $ 20000 | Motor | 9 / 10 | $ 10000", ScreenText);
		Click(BuyX, BuyY);
		Click(BuyX, BuyY);
		Assert.Equal("$ 10000 | $ 10000 | Motor | 10 / 10", ScreenText);
	}

	[Fact]
	public void CarChoiceStopsAtBothEndsAndDrivesTheRace() {
		Load(0);
		GameObject[] cars = Scenes.Garage.Cars;
		Click(GarageX, GarageY);
		Click(90, 333);
		Assert.Same(cars[0], Garage.SelectedCar);
		Click(1190, 333);
		Click(1190, 333);
		Assert.Same(cars[1], Garage.SelectedCar);
		Assert.Equal("Car B(Clone)", Get<GameObject>(Scenes.Garage, "curCar").name);
		Click(90, 333);
		Click(90, 333);
		Assert.Same(cars[0], Garage.SelectedCar);
		Click(1190, 333);
		Click(GarageX, GarageY);
		Click(640, 612);
		Assert.Equal("Car B(Clone)", Player.name);
		Assert.Same(Scenes.Controller, Player.gc);
		Input.Hold(1088, 432);
		Run(100);
		Assert.True(Player.transform.position.z > 5);
	}

	[Fact]
	public void PlayLoadsTheRace() {
		Load(0);
		Click(640, 612);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal("Runde: 1 / 2", ScreenText);
	}
}
