using UnityEngine;
using Xunit;

public class RaceTests : GameTest {
	const float GasX = 1088, BrakeX = 192, PedalY = 432;

	public RaceTests() {
		Load(1);
	}

	static Transform[] CheckPoints {
		get { return GameController.CheckPoints; }
	}

	static void DriveLap() {
		foreach (Transform point in CheckPoints) {
			Place(Player, point.position);
			Run(1);
		}
	}

	static void BotLap(CarAI bot) {
		bot.cnp = GameController.NavPoints.Length - 1;
		Place(bot, GameController.NavPoints[bot.cnp].position);
		Run(1);
	}

	static int BotLaps() {
		return Get<botCar[]>(Scenes.Controller, "bots")[0].lap;
	}

	[Fact]
	public void PedalsTiltAndResetDriveThePlayerCar() {
		Assert.Equal("Player", Player.name);
		Input.Hold(GasX, PedalY);
		Run(100);
		Assert.True(Player.transform.position.z > 5);
		Input.acceleration = new Vector3(0.5f, 0, 0);
		Run(50);
		Assert.InRange(Player.transform.eulerAngles.y, 10, 90);
		float speed = Player.rigidbody.velocity.magnitude;
		Input.Hold(BrakeX, PedalY);
		Run(20);
		Assert.True(Player.rigidbody.velocity.magnitude < speed - 1);
		// Reset from the first checkpoint wraps to the last one.
		Click(173, 153);
		Assert.True(Vector3.Distance(Player.transform.position, CheckPoints[CheckPoints.Length - 1].position) < 1);
	}

	[Fact]
	public void KeyboardAxesDriveInTheEditor() {
		Application.isEditor = true;
		Load(1);
		Input.axes["Vertical"] = 1;
		Input.axes["Horizontal"] = 0.3f;
		Run(100);
		Assert.True(Player.transform.position.z > 3);
		Assert.InRange(Player.transform.eulerAngles.y, 10, 90);
	}

	[Fact]
	public void HandbrakeHoldsAtRestAndDriftsAroundTheFrontAxle() {
		Set(Player, "handbrake", true);
		Player.rigidbody.velocity = Vector3.zero;
		Run(1);
		Assert.False(float.IsNaN(Player.rigidbody.velocity.x));
		Vector3 start = Player.transform.position, right = Player.transform.right;
		Player.rigidbody.velocity = Player.transform.forward * 20;
		Player.rigidbody.angularVelocity = new Vector3(0, 1, 0);
		Run(1);
		Assert.True(Vector3.Dot(Player.transform.position - start, right) < -0.02f);
	}

	[Fact]
	public void GearFollowsSpeedAndReverseNeedsBrakingBackwards() {
		Player.rigidbody.velocity = new Vector3(0, 0, 20);
		Run(1);
		Assert.Equal(3, Get<int>(Player, "currentGear"));
		Input.Hold(BrakeX, PedalY);
		Run(1);
		Player.rigidbody.velocity = new Vector3(0, 0, 5);
		Run(1);
		Assert.Equal(1, Get<int>(Player, "currentGear"));
		Player.rigidbody.velocity = new Vector3(0, 0, -5);
		Run(1);
		Assert.Equal(0, Get<int>(Player, "currentGear"));
	}

	[Fact]
	public void CoastingHoldsTheWheelsAndRollingBackGrips() {
		WheelCollider wheel = Player.GetComponentsInChildren<WheelCollider>()[0];
		Player.rigidbody.velocity = new Vector3(0, 0, 4);
		Run(1);
		Assert.Equal(300, wheel.brakeTorque, 1);
		Assert.Equal(1000, wheel.sidewaysFriction.extremumValue, 1);
		// Sign(0) is 1: with no pedal only rolling backwards costs grip.
		Player.rigidbody.velocity = new Vector3(0, 0, -3);
		Run(1);
		Assert.Equal(910, wheel.sidewaysFriction.extremumValue, 1);
		Player.rigidbody.velocity = new Vector3(0, 0, 12);
		Run(1);
		Assert.Equal(0, wheel.brakeTorque);
	}

	[Fact]
	public void CheckpointsAdvanceInOrderAndWrapToALap() {
		Place(Player, CheckPoints[1].position);
		Run(1);
		Assert.Equal(0, Player.ccp);
		for (int i = 0; i < CheckPoints.Length - 1; i++) {
			Place(Player, CheckPoints[i].position);
			Run(1);
			Assert.Equal(i + 1, Player.ccp);
			Assert.Same(CheckPoints[i + 1], Player.arrow.target);
		}
		Assert.Equal("Runde: 1 / 2", ScreenText);
		Place(Player, CheckPoints[CheckPoints.Length - 1].position);
		Run(2);
		Assert.Equal(0, Player.ccp);
		Assert.Same(CheckPoints[0], Player.arrow.target);
		Assert.Equal("Runde: 2 / 2", ScreenText);
	}

	[Fact]
	public void BotsDriveTheirNavPointsAndCountLaps() {
		Run(300);
		CarAI bot = Bot;
		Assert.True(bot.cnp >= 2);
		Assert.Equal(0, BotLaps());
		BotLap(bot);
		Assert.Equal(0, bot.cnp);
		Assert.Equal(1, BotLaps());
	}

	[Fact]
	public void StopZoneBrakesFastBotsUntilSlow() {
		CarAI bot = Bot;
		Vector3 stop = Scenes.Track[3];
		Place(bot, stop);
		bot.rigidbody.velocity = new Vector3(0, 0, 12);
		Run(1);
		Assert.Equal(-1f, Get<float>(bot, "boost"));
		bot.rigidbody.velocity = new Vector3(0, 0, 7);
		Run(1);
		Assert.Equal(-1f, Get<float>(bot, "boost"));
		bot.rigidbody.velocity = new Vector3(0, 0, 4);
		Run(1);
		Assert.Equal(1f, Get<float>(bot, "boost"));
		// Entering at 10 or less does not brake; leaving ends braking.
		Place(bot, stop + new Vector3(0, 0, 40));
		Run(1);
		Place(bot, stop);
		bot.rigidbody.velocity = new Vector3(0, 0, 9);
		Set(bot, "boost", -1f);
		Run(1);
		Assert.Equal(1f, Get<float>(bot, "boost"));
		Set(bot, "boost", -1f);
		Place(bot, stop + new Vector3(0, 0, 40));
		Run(1);
		Assert.Equal(1f, Get<float>(bot, "boost"));
	}

	[Fact]
	public void StuckBotReturnsToItsLastNavPoint() {
		CarAI bot = Bot;
		Transform[] nav = GameController.NavPoints;
		Set(bot, "pnp", 1);
		bot.cnp = 2;
		Set(bot, "stayTimer", 2.99f);
		bot.rigidbody.velocity = new Vector3(0, 0, 20);
		Run(1);
		Assert.True(Vector3.Distance(bot.transform.position, nav[1].position) > 25);
		// Moving again clears the slow time, so brief slow moments do not add up.
		Assert.Equal(0f, Get<float>(bot, "stayTimer"));
		Set(bot, "stayTimer", 2.99f);
		bot.rigidbody.velocity = Vector3.zero;
		Run(1);
		Assert.True(bot.transform.position == nav[1].position);
		Assert.True(Vector3.Dot(bot.transform.forward, (nav[2].position - nav[1].position).normalized) > 0.99f);
	}

	[Fact]
	public void TwoLapsAheadOfTheBotsWinAndPay() {
		DriveLap();
		DriveLap();
		Assert.Equal("Runde: 2 / 2 | Gewonnen!", ScreenText);
		Assert.Equal(1000, PlayerPrefs.GetInt("money", 0));
		Assert.Equal("win", SoundPlayer.Instance.audio.lastPlayed.name);
	}

	[Fact]
	public void ABotWithAsManyLapsMakesALoss() {
		BotLap(Bot);
		BotLap(Bot);
		DriveLap();
		DriveLap();
		Assert.Equal("Runde: 2 / 2 | Verloren!", ScreenText);
		Assert.Equal(0, PlayerPrefs.GetInt("money", 0));
		Assert.Equal("loose", SoundPlayer.Instance.audio.lastPlayed.name);
	}

	[Fact]
	public void FinishCountsOnlyUnderTheLapRules() {
		Vector3 finish = Scenes.Track[2], away = new Vector3(0, 0, 0);
		Place(Player, finish);
		Run(1);
		Assert.Equal(1, Get<playerCar>(Scenes.Controller, "player").lap);
		Place(Player, away);
		Run(1);
		Player.ccp = 1;
		Place(Player, finish);
		Run(1);
		Assert.Equal(1, Get<playerCar>(Scenes.Controller, "player").lap);
		CarAI bot = Bot;
		bot.cnp = 1;
		Place(bot, finish);
		Run(1);
		Assert.Equal(1, BotLaps());
		Place(bot, away);
		Run(1);
		bot.cnp = 2;
		Place(bot, finish);
		Run(1);
		Assert.Equal(1, BotLaps());
	}

	[Fact]
	public void CarOnItsRoofIsPutBackAfterResetTime() {
		Player.transform.rotation = Quaternion.Euler(0, 0, 180);
		Run(240);
		Assert.InRange(Player.transform.eulerAngles.z, 170, 190);
		Run(20);
		float roll = Player.transform.eulerAngles.z;
		Assert.True(roll < 1 || roll > 359);
		Run(50);
		Assert.Equal(0.75f, Player.transform.position.y, 2);
		Input.Hold(GasX, PedalY);
		Run(50);
		Assert.True(Player.rigidbody.velocity.magnitude > 3);
	}

	[Fact]
	public void CarAudioLoopsTheEngineAndPlaysHitsTakeOffsAndLandings() {
		AudioSource sound = Player.audio;
		CarAudio clips = Player.GetComponent<CarAudio>();
		Assert.Same(clips.jumpEnd, sound.lastPlayed);
		Run(15);
		Assert.Same(clips.engineLoop, sound.lastPlayed);
		Place(Bot, Player.transform.position);
		Run(1);
		Assert.Same(clips.hit, sound.lastPlayed);
		Player.transform.position = Player.transform.position + new Vector3(0, 3, 0);
		Run(1);
		Assert.Same(clips.jumpStart, sound.lastPlayed);
		Run(50);
		Assert.Same(clips.jumpEnd, sound.lastPlayed);
		// With sounds turned off the car plays nothing.
		SoundPlayer.Enabled = false;
		Load(1);
		Run(15);
		Place(Bot, Player.transform.position);
		Run(1);
		Assert.Null(Player.audio.lastPlayed);
	}
}
