using UnityEngine;

public enum InterfaceMode {Race, Win, Loose}

/// <summary>
/// Shows the race's result once GameController sets Mode to Win or Loose; nothing while it runs.
/// </summary>
public class UserInterface : MonoBehaviour {
	
	public static UserInterface Instance;
	
	public InterfaceMode Mode;
	
	public GUIStyle style;
	
	void Awake () {
		Instance = this;
	}
	
	void OnGUI () {
		Rect resultRect = new Rect(Screen.width * 0.25f, Screen.height * 0.4f, Screen.width * 0.5f, Screen.height * 0.2f);
		if (Mode == InterfaceMode.Win) {
			GUI.Label(resultRect, "Gewonnen!", style);
		} else if (Mode == InterfaceMode.Loose) {
			GUI.Label(resultRect, "Verloren!", style);
		}
	}
}
