using UnityEngine;

/// <summary>
/// The host's part: the garage (level 0) and the race (level 1), built in code as the engine's
/// scenes would hold them. Textures made here and the files under Resources are blank placeholders.
/// </summary>
public static class Scenes {
	// The track: eight points on a circle round (19, -30) that the cars drive clockwise, seen from
	// above with x right and z up; a car held at tilt 0.5 and full gas circles on it.
	public static readonly Vector3[] Track = {
		new Vector3(58, 0, 9), new Vector3(74, 0, -30), new Vector3(58, 0, -69), new Vector3(19, 0, -85),
		new Vector3(-20, 0, -69), new Vector3(-36, 0, -30), new Vector3(-20, 0, 9), new Vector3(19, 0, 25) };

	// What the last built level holds, for a host that looks in.
	public static Garage Garage;
	public static GameController Controller;

	public static void Register() {
		Application.levels.Clear();
		Application.levels.Add(BuildGarage);
		Application.levels.Add(BuildRace);
	}

	static void BuildGarage() {
		Garage garage = Garage = new GameObject("Garage").AddComponent<Garage>();
		garage.carPosition = new GameObject("CarPosition").transform;
		garage.Cars = new GameObject[] { Car<CarPlayer>("Car A", "Player", Vector3.zero, 0, false, 40).gameObject,
			Car<CarPlayer>("Car B", "Player", Vector3.zero, 0, false, 45).gameObject };
		garage.garageButtonTexture = Blank();
		garage.updateBackgroundTexture = Blank();
		garage.updateFillTexture = Blank();
		garage.updateBuyTexture = Blank();
		garage.playButtonTexture = Blank();
		garage.playButtonEnTexture = Blank();
		garage.moveNextTexture = Blank();
		garage.movePreviousTexture = Blank();
		garage.upgradesButtonsTextures = new Texture2D[] { Blank(), Blank(), Blank(), Blank() };
		garage.upgradesNames = new string[] { "Motor", "Reifen", "Bremsen", "Turbo" };
		garage.textStyle = new GUIStyle();
		new GameObject("Music").AddComponent<MusicPlayer>();
		new GameObject("Sounds").AddComponent<SoundPlayer>();
		GameObject view = new GameObject("View");
		view.transform.position = new Vector3(0, 2, -8);
		RotateAroundScript around = view.AddComponent<RotateAroundScript>();
		around.RotatePoint = garage.carPosition;
		around.Speed = 20;
	}

	static void BuildRace() {
		GameController gc = Controller = new GameObject("GameController").AddComponent<GameController>();
		gc.navPoints = Points("NavPoints", false);
		gc.checkPoints = Points("CheckPoints", true);
		gc.style = new GUIStyle();
		SmoothLookAt arrow = new GameObject("Arrow").AddComponent<SmoothLookAt>();
		CarPlayer player = Car<CarPlayer>("Player", "Player", new Vector3(0, 0, 0), 0, true, 40);
		player.gc = gc;
		player.arrow = arrow;
		player.gaz = Blank();
		player.tormoz = Blank();
		player.resetTexture = Blank();
		player.style = new GUIStyle();
		gc.playerCar = player.transform;
		gc.botCars = new Transform[2];
		for (int i = 0; i < 2; i++) {
			CarAI bot = Car<CarAI>("Bot " + (i + 1), "AI", new Vector3(8 * i - 4, 0, -10), 0, true, 40);
			bot.gc = gc;
			gc.botCars[i] = bot.transform;
		}
		// The finish line lies where both lap counters have passed 1, so it adds no lap to theirs.
		Zone("Finish", "Untagged", Track[2] + Vector3.up, new Vector3(40, 4, 4)).AddComponent<Finish>().gc = gc;
		Zone("Stop", "Stop", Track[3] + Vector3.up, new Vector3(40, 4, 20));
		GameObject ground = new GameObject("Ground");
		ground.tag = "ground";
		ground.transform.position = new Vector3(0, -1, 0);
		ground.AddComponent<BoxCollider>().size = new Vector3(2000, 2, 2000);
		new GameObject("UserInterface").AddComponent<UserInterface>();
		new GameObject("Sounds").AddComponent<SoundPlayer>();
		new GameObject("Music").AddComponent<MusicPlayer>();
	}

	static Texture2D Blank() {
		return new Texture2D { name = "blank" };
	}

	// A parent with one child a track point; checkpoints carry CheckPoint, as placed in the editor.
	static Transform Points(string name, bool checkPoints) {
		Transform parent = new GameObject(name).transform;
		for (int i = 0; i < Track.Length; i++) {
			GameObject point = new GameObject(checkPoints ? "CheckPoint" : "NavPoint " + i);
			point.transform.parent = parent;
			point.transform.position = Track[i];
			if (checkPoints) point.AddComponent<CheckPoint>();
		}
		return parent;
	}

	// A trigger box across the track.
	static GameObject Zone(string name, string tag, Vector3 position, Vector3 size) {
		GameObject zone = new GameObject(name);
		zone.tag = tag;
		zone.transform.position = position;
		BoxCollider box = zone.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = size;
		return zone;
	}

	// A car body with its box, rigidbody and sounds, and four wheels with renderers; a prefab is
	// built out of the scene.
	static T Car<T>(string name, string tag, Vector3 position, float yaw, bool inScene, float topSpeed) where T : CarEngine, new() {
		GameObject car = new GameObject(name, inScene);
		car.tag = tag;
		car.transform.position = position + new Vector3(0, 0.75f, 0);
		car.transform.rotation = Quaternion.Euler(0, yaw, 0);
		car.AddComponent<Rigidbody>();
		car.AddComponent<BoxCollider>().size = new Vector3(2, 2, 4);
		Transform[] wheels = new Transform[4];
		for (int i = 0; i < 4; i++) {
			GameObject wheel = new GameObject("Wheel " + i, false);
			wheel.transform.parent = car.transform;
			wheel.transform.localPosition = new Vector3(i % 2 == 0 ? -0.8f : 0.8f, -0.3f, i < 2 ? 1.3f : -1.3f);
			wheel.AddComponent<Renderer>().bounds.size = new Vector3(0.3f, 0.7f, 0.7f);
			wheels[i] = wheel.transform;
		}
		T engine = car.AddComponent<T>();
		engine.topSpeed = topSpeed;
		engine.accel = 400;
		engine.frontWheels = new Transform[] { wheels[0], wheels[1] };
		engine.rearWheels = new Transform[] { wheels[2], wheels[3] };
		car.AddComponent<AudioSource>();
		CarAudio sounds = car.AddComponent<CarAudio>();
		foreach (Object clip in Resources.LoadAll("Sounds")) {
			if (clip.name == "engine") sounds.engineLoop = (AudioClip)clip;
			if (clip.name == "hit") sounds.hit = (AudioClip)clip;
			if (clip.name == "jumpStart") sounds.jumpStart = (AudioClip)clip;
			if (clip.name == "jumpEnd") sounds.jumpEnd = (AudioClip)clip;
		}
		return engine;
	}
}
