using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: registers the garage and the race, plays them as a device build and reads typed
/// lines: click X Y, hold X Y, release, tilt X, run N. Each frame whose screen text differs from
/// the last one's is printed as a line.
/// </summary>
public static class Program {
	public static void Main() {
		Scenes.Register();
		Application.LoadLevel(0);
		int frame = 0;
		string last = null, line;
		while ((line = Console.ReadLine()) != null) {
			string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0) continue;
			if (word[0] == "click") Input.Click(Number(word[1]), Number(word[2]));
			else if (word[0] == "hold") Input.Hold(Number(word[1]), Number(word[2]));
			else if (word[0] == "release") Input.Release();
			else if (word[0] == "tilt") Input.acceleration = new Vector3(Number(word[1]), 0, 0);
			else if (word[0] == "run") {
				for (int i = 0; i < Number(word[1]); i++) {
					Application.RunFrame();
					frame++;
					string text = ScreenText();
					if (text != last) Console.WriteLine("frame " + frame + ": " + text);
					last = text;
				}
			} else Console.WriteLine("unknown: " + line);
		}
	}

	static float Number(string word) {
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	// The texts of the frame's labels, in drawing order.
	public static string ScreenText() {
		List<string> texts = new List<string>();
		foreach (GUIDrawing d in GUI.screen)
			if (!string.IsNullOrEmpty(d.text)) texts.Add(d.text);
		return string.Join(" | ", texts);
	}
}
