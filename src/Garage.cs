/*
 * Runs a garage screen built with Unity's immediate-mode GUI. OnGUI picks a view each frame from
 * the current state. Hidden shows the money, a garage toggle and a play button. SelectUp adds car
 * browsing and a row of upgrade buttons. UpdateUp adds a panel for buying the next level of the
 * chosen upgrade. Money and upgrade levels are loaded from PlayerPrefsPlus in Start and written
 * back after each purchase. Browsing replaces a display copy of the chosen car prefab at
 * carPosition and records that prefab in the static SelectedCar.
 */
using UnityEngine;

public enum GarageState {Hidden, SelectUp, UpdateUp}

public class Garage : MonoBehaviour {
	/// <summary>
	/// Set to Hidden in Start and changed only by the garage toggle and by clicking an upgrade
	/// button.
	/// </summary>
	protected GarageState state;
	
	/// <summary>
	/// Holds one level per entry of upgradesButtonsTextures, read from prefs under the matching
	/// upgradesNames key; UpdateUp treats 10 as the maximum.
	/// </summary>
	private int[] upgradesValues;
	
	/// <summary>
	/// Static, so the balance is shared by all Garage instances; it is loaded and saved under the
	/// "money" key.
	/// </summary>
	public static int money;
	/// <summary>
	/// Holds the prefab from Cars, not the display instance kept in curCar.
	/// </summary>
	public static GameObject SelectedCar;
	
	public GameObject[] Cars;
	private GameObject curCar;
	/// <summary>
	/// Index into Cars; MovePrevious and MoveNext clamp it to the array bounds instead of wrapping
	/// around.
	/// </summary>
	private int curCarNum;
	
	// UNITY INSPECTOR / INIT PARAMETERS
	public Transform carPosition;
	public Texture2D garageButtonTexture;
	
	// Update
	public Texture2D updateBackgroundTexture;
	public Texture2D updateFillTexture;
	public Texture2D updateBuyTexture;
	
	public Texture2D playButtonTexture;
	public Texture2D playButtonEnTexture;
	public Texture2D moveNextTexture;
	public Texture2D movePreviousTexture;
	
	public Texture2D[] upgradesButtonsTextures;
	/// <summary>
	/// Needs at least as many entries as upgradesButtonsTextures, because LoadPrefs, SavePrefs and
	/// UpdateUp index both arrays with the same indices.
	/// </summary>
	public string[] upgradesNames;
	
	Color textCol;
	Color textCol0;
	
	Texture2D LeftPlayPart;
	
	Texture2D RightOnePartBlank;
	Texture2D RightOnePart;
	Texture2D RightTwoPart;
	
	Texture2D CenterPart;
	
	// pre-placed rects
	private Rect[] upgradesButtonsRects;
	private Rect garageButtonRect;
	
	private Rect updateTitleRect;
	private Rect updateGroupRect;
	private Rect updateBackgroundRect;
	private Rect updatePriceRect;
	private Rect updateBuyRect;
	
	private Rect moneyRect;
	
	private Rect playButtonRect;
	private Rect moveNextRect;
	private Rect movePreviousRect;
	
	private float buttonSizeX;
	private float buttonSizeY;
	
	public	GUIStyle textStyle;
	// internal
	private GUIStyle titleTextStyle;
	private GUIStyle buttonStyle;
	
	/// <summary>
	/// Index of the upgrade shown by UpdateUp, set when that upgrade's button is clicked in
	/// SelectUp.
	/// </summary>
	private int selectedUp;
	
	void Start() {		
		// The array must exist before LoadPrefs fills it, and the button sizes must be read before
		// InitRects uses them.
		upgradesValues = new int[upgradesButtonsTextures.Length];
		buttonSizeX = Interface.defaultButtonSizeX;
		buttonSizeY = Interface.defaultButtonSizeY;
		
		buttonStyle = new GUIStyle();
		textCol.r = 137f;
		textCol.g = 92f;
		textCol.b = 27f;
		titleTextStyle = new GUIStyle(textStyle);
		titleTextStyle.alignment = TextAnchor.MiddleCenter;
		InitRects();
		state = GarageState.Hidden;

		LeftPlayPart = Interface.GetTexture("LeftPlayPart");
		RightOnePart = Interface.GetTexture("RightOnePart");
		RightOnePartBlank = Interface.GetTexture("RightOnePartBlank");
		RightTwoPart = Interface.GetTexture("RightTwoPart");

		CenterPart = Interface.GetTexture("CenterPart");

		textCol0.r = 255f;
		textCol0.g = 255f;
		textCol0.b = 255f;
		
		LoadPrefs();
		
		// With no car prefabs, nothing is instantiated and SelectUp hides the browsing arrows.
		if (Cars.Length > 0) {
			InstantiateCar();	
		}
	}
	
	// Pre-cache
	private void LoadPrefs() {
		money = PlayerPrefsPlus.GetInt("money", 0);
		for (int i = 0; i < upgradesValues.Length; i++) {
			upgradesValues[i] = PlayerPrefsPlus.GetInt(upgradesNames[i], 0);	
		}
	}
	
	private void SavePrefs() {
		PlayerPrefsPlus.SetInt("money", money);
		for (int i = 0; i < upgradesValues.Length; i++) {
			PlayerPrefsPlus.SetInt(upgradesNames[i], upgradesValues[i]);	
		}
	}
	
	// Initialize rects
	private void InitRects() {
		/***** PLACEMENT *****/
		int screenWidth = Screen.width;
		int screenHeight = Screen.height;
		
		// Car selection buttons
		movePreviousRect = new Rect(buttonSizeX / 2, screenHeight * 2.0f / 5, buttonSizeX, buttonSizeY);
		moveNextRect = new Rect(screenWidth - buttonSizeX * 1.5f, screenHeight * 2.0f / 5, buttonSizeX, buttonSizeY);

		//Garage button Rect
		garageButtonRect = new Rect(screenWidth - buttonSizeX / 2 - buttonSizeX, buttonSizeY / 8, buttonSizeX, buttonSizeY);
		
		// Update view
		updateGroupRect = new Rect(screenWidth * 1.0f / 5, screenHeight * 1.0f / 5, screenWidth * 3.0f / 5, screenHeight * 2.25f / 5);
		// These rects are relative to updateGroupRect, because UpdateUp draws them inside
		// GUI.BeginGroup.
		updateBackgroundRect = new Rect(updateGroupRect.width * 0.025f, updateGroupRect.height * 0.05f, updateGroupRect.width * 0.95f, updateGroupRect.height * 0.4f);
		updatePriceRect = new Rect(updateGroupRect.width * 0.025f, updateGroupRect.height * 0.6f, updateGroupRect.width * 0.5f, updateGroupRect.height * 0.3f);
		updateBuyRect = new Rect(updateGroupRect.width - updateGroupRect.width * 0.025f - buttonSizeX * 1.5f, updateGroupRect.height * 0.525f, buttonSizeX *1.5f, buttonSizeY * 1.5f);
		
		updateTitleRect = new Rect(screenWidth * 1.0f / 5, screenHeight * 0.5f / 10, screenWidth * 3.0f / 5, screenHeight * 1.0f / 10);
						
		//remaining money display
		moneyRect = new Rect(buttonSizeX / 8, buttonSizeY / 8, screenWidth * 1.0f / 2, screenHeight * 1.0f / 10);
		
		//play Button
		playButtonRect = new Rect(screenWidth * 3.0f / 10, screenHeight * 3.0f / 4, screenWidth * 4.0f / 10, screenHeight * 2.0f / 10);
		// Upgrades buttons
		float margin = (screenWidth - (upgradesButtonsTextures.Length * buttonSizeX)) / (upgradesButtonsTextures.Length + 1);
		
		// Init
		upgradesButtonsRects = new Rect[upgradesButtonsTextures.Length];
		
		// Spreads the buttons with equal gaps, where margin = (screenWidth - n*buttonSizeX)/(n+1).
		// For example, width 800 with four 60-pixel buttons gives a margin of 112, so button 1
		// starts at 112*2+60 = 284. Every button's bottom edge sits at four fifths of the screen
		// height.
		for (int i  = 0; i < upgradesButtonsTextures.Length; i++) {
			upgradesButtonsRects[i] = 
			 new Rect(margin * (i+1) + (i * buttonSizeX), screenHeight *4.0f/5 - buttonSizeY,
				buttonSizeX,
				buttonSizeY);
		}
	}
	
	/// <summary>
	/// Called by Unity for GUI events; only the current state's view is drawn.
	/// </summary>
	void OnGUI() {
		switch(state) {
			case GarageState.Hidden:
				Hidden();
			break;
			
			case GarageState.SelectUp:
				SelectUp();
			break;
			
			case GarageState.UpdateUp:
				UpdateUp();
			break;
		}
	}
	
	void Hidden() {
		DrawGarageButtonAndMoney();
		
		// The texture is drawn first, then a button with an empty style over the same rect catches
		// the click; the upgrade, buy and garage buttons use the same pattern.
		GUI.DrawTexture(playButtonRect, playButtonTexture);

		if (GUI.Button(playButtonRect, string.Empty, buttonStyle)) {
			// Loads the scene with the next build index.
			Application.LoadLevel(Application.loadedLevel +1);
		}
	}
	
	void SelectUp() {
		DrawGarageButtonAndMoney();
		
		if(Cars.Length>0) {
			// Left and Right buttons to select a car
			if ( GUI.Button(movePreviousRect, movePreviousTexture, buttonStyle) ) {
				MovePrevious();
			}
			
			if ( GUI.Button(moveNextRect, moveNextTexture,buttonStyle) ) {
				MoveNext();
			}
		}
				
		for (int i = 0; i < upgradesButtonsRects.Length; i++) {
			GUI.DrawTexture(upgradesButtonsRects[i], upgradesButtonsTextures[i], ScaleMode.StretchToFill, true);
			
			if (GUI.Button(upgradesButtonsRects[i], string.Empty,buttonStyle)) {
				// The new state is dispatched on the following OnGUI call.
				selectedUp = i;
				state = GarageState.UpdateUp;
			}
		} 
		/*** END OF UPGRADES BUTTONS ***/
	}
	
	void UpdateUp() {		
		DrawGarageButtonAndMoney();
		
		// The whole SelectUp view is drawn beneath the panel, so another upgrade or car can be
		// picked while the panel is open.
		SelectUp();

		GUI.Label(updateTitleRect, upgradesNames[selectedUp], titleTextStyle);
		
		/***** BOX *****/
		GUI.Box(updateGroupRect, string.Empty);
		// Inside the group, the fill bar is 0.095 of the group width per level. Level 10 therefore
		// reaches 0.95, the full width of the background bar, and level 4 fills 0.38.
		GUI.BeginGroup(updateGroupRect);
		/* background */
		GUI.DrawTexture(updateBackgroundRect, updateBackgroundTexture, ScaleMode.StretchToFill, true);
		/* foreground */
		GUI.DrawTexture(new Rect(updateGroupRect.width * 0.025f, updateGroupRect.height * 0.05f, updateGroupRect.width * 0.095f * upgradesValues[selectedUp], updateGroupRect.height * 0.4f), updateFillTexture, ScaleMode.StretchToFill, true);
		/* fraction */
		GUI.Label(updateBackgroundRect, upgradesValues[selectedUp] + " / 10", titleTextStyle);
		/***** /BOX *****/
		
		/** Conditional DrawUpdate **/
		if (upgradesValues[selectedUp] < 10) {
			// Each level costs 1000 more than the one before: at level 3 the next level costs
			// (3+1)*1000 = 4000. At level 10 no price or buy button is drawn.
			int price = (upgradesValues[selectedUp] + 1) * 1000;
			
			// Price tag
			GUI.Label(updatePriceRect, "$ " + price, textStyle);
			/*** BEGIN BUY ***/
			GUI.DrawTexture(updateBuyRect, updateBuyTexture, ScaleMode.StretchToFill, true);
			
			if (GUI.Button(updateBuyRect, string.Empty, buttonStyle)) {
				// With too little money the click does nothing; on a purchase, prefs are saved
				// straight away.
				if (money >= price) {
					money -= price;
					upgradesValues[selectedUp] += 1;
					SavePrefs();
				}
			}
			/*** END OF BUY ***/
		}
		// Closes the group opened above and is reached whether or not the buy section was drawn.
		GUI.EndGroup();
		/*** END OF UPDATE UPGRADES ***/
	}
	
	void DrawGarageButtonAndMoney() {
		GUI.Label(moneyRect, "$ " + money, textStyle);
		GUI.DrawTexture(garageButtonRect, garageButtonTexture, ScaleMode.StretchToFill, true);
		if(GUI.Button(garageButtonRect, string.Empty, buttonStyle)) {
			// From UpdateUp this also goes to Hidden, since only Hidden maps to SelectUp.
			state = (state == GarageState.Hidden) ? GarageState.SelectUp : GarageState.Hidden;
		}
	}
	
	void MovePrevious() {
		if (curCarNum - 1 >= 0) {
			curCarNum--;
		}
		// Re-creates the car even when the index stayed the same at an edge.
		InstantiateCar();
	}
		
	void MoveNext() {
		if (curCarNum + 1 < Cars.Length) {
			curCarNum++;
		}
		InstantiateCar();
	}
	
	void InstantiateCar() {
		// Removes the previous display car before the next one is spawned.
		Destroy(curCar);
		curCar = (GameObject)Instantiate(Cars[curCarNum], carPosition.position, Quaternion.identity);
		// The display copy loses its CarPlayer component and rigidbody; its other components stay.
		Destroy(curCar.GetComponent<CarPlayer>());
		Destroy(curCar.rigidbody);
		SelectedCar = Cars[curCarNum];
	}
}
