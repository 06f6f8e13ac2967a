using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class PartsTests : GameTest {
	public PartsTests() {
		Load(0);
	}

	[Fact]
	public void MusicPlaysARandomTrackAndStopsWhenDisabled() {
		AudioSource music = MusicPlayer.Instance.audio;
		Assert.True(music.isPlaying);
		Assert.StartsWith("track", music.lastPlayed.name);
		MusicPlayer.Enabled = false;
		Run(1);
		Assert.False(music.isPlaying);
	}

	[Fact]
	public void MusicWithNoTracksStaysSilent() {
		string resources = Resources.root;
		Resources.root = Directory.CreateTempSubdirectory().FullName;
		try {
			AudioSource music = new GameObject("Music").AddComponent<MusicPlayer>().audio;
			Run(3);
			Assert.False(music.isPlaying);
			Assert.Null(music.lastPlayed);
		} finally {
			Resources.root = resources;
		}
	}

	[Fact]
	public void InterfaceSizesButtonsFromTheScreenAndLoadsItsTextures() {
		Assert.Equal(90, Interface.defaultButtonSizeX);
		Assert.Equal(90, Interface.defaultButtonSizeY);
		Assert.Equal("CenterPart", Interface.GetTexture("CenterPart").name);
		Assert.Throws<KeyNotFoundException>(() => Interface.GetTexture("Missing"));
	}

	[Fact]
	public void NeedleTurnsWithTheValueAndHidesOutOfRange() {
		Rotate gauge = new GameObject("Gauge").AddComponent<Rotate>();
		gauge.mainRect = new Rect(100, 100, 20, 80);
		gauge.minAngle = -90;
		gauge.maxAngle = 90;
		gauge.currentValue = 0.25f;
		gauge.rotatingObjectTexture = new Texture2D();
		gauge.backgroundTexture = new Texture2D();
		Run(1);
		GUIDrawing needle = GUI.screen.Find(d => d.image == gauge.rotatingObjectTexture);
		Assert.Equal(0.7071f, needle.matrix[0, 0], 3);
		Assert.Equal(-0.7071f, needle.matrix[1, 0], 3);
		Assert.Equal(1, GUI.matrix[0, 0]);
		gauge.currentValue = 1.5f;
		Run(1);
		Assert.DoesNotContain(GUI.screen, d => d.image == gauge.rotatingObjectTexture);
		Assert.Contains(GUI.screen, d => d.image == gauge.backgroundTexture);
	}

	[Fact]
	public void RotateAroundCirclesItsPointAtSpeedDegreesASecond() {
		GameObject circling = new GameObject("Circling");
		circling.transform.position = new Vector3(10, 0, 0);
		RotateAroundScript around = circling.AddComponent<RotateAroundScript>();
		around.RotatePoint = new GameObject("Point").transform;
		around.Speed = 90;
		Run(50);
		Assert.True(Vector3.Distance(circling.transform.position, new Vector3(0, 0, -10)) < 0.01f);
	}

	[Fact]
	public void ScoresTextShowsItsSignRisesAndGoes() {
		GameObject popup = new GameObject("Score");
		ScoresTextScript score = popup.AddComponent<ScoresTextScript>();
		score.Scores = 5;
		score.Speed = 2;
		score.Lifetime = 0.1f;
		ScoresTextScript loss = new GameObject("Loss").AddComponent<ScoresTextScript>();
		loss.Scores = -3;
		Run(1);
		Assert.Equal("+5", popup.GetComponent<GUIText>().text);
		Assert.Equal("-3", loss.GetComponent<GUIText>().text);
		Assert.Equal(0.04f, popup.transform.position.y, 4);
		Run(6);
		Assert.Null(popup.GetComponent<ScoresTextScript>());
	}

	[Fact]
	public void CheckPointsAreNamedInTheEditorAndRemovedInBuilds() {
		Load(1);
		Assert.Null(GameController.CheckPoints[0].GetComponent<CheckPoint>());
		Application.isEditor = true;
		CheckPoint.count = 0;
		Load(1);
		Assert.Equal("CheckPoint 1", GameController.CheckPoints[0].name);
		Assert.Equal("CheckPoint 8", GameController.CheckPoints[7].name);
	}
}
