using UnityEngine;

/// <summary>
/// Player input: in the editor from keyboard axes, on device from tilt for steering and on-screen
/// pedals for boost.
/// </summary>
public class CarPlayer : CarEngine {
	
	public GameController gc;
	public SmoothLookAt arrow;
	
	public Texture2D gaz;
	public Texture2D tormoz;
	public Texture2D resetTexture;
	
	public GUIStyle style;
	
	Rect gazRect;
	Rect tormozRect;
	Rect resetRect;
	
	Transform[] checkPoints;
	
	public int ccp;
	
	public override void Start() {
		int w = Screen.width, h = Screen.height;
		gazRect = new Rect(w * 0.7f,h * 0.4f,w * 0.3f,h * 0.4f);
		tormozRect = new Rect(w * 0.05f,h * 0.5f, w * 0.2f, h * 0.2f);
		resetRect = new Rect(w * 0.1f,h * 0.15f,Interface.defaultButtonSizeX,Interface.defaultButtonSizeY);
		checkPoints = GameController.CheckPoints;
		if (arrow != null) arrow.target = checkPoints[ccp];
		base.Start();
	}
	
	public override void Update() {
		if (Application.isEditor) {
			boost = Input.GetAxis("Vertical");
			steer = Input.GetAxis("Horizontal");
		} else {
			steer = Input.acceleration.x;
			// Tilt below 0.1 counts as none.
			if (Mathf.Abs(steer) < 0.1f) steer = 0;
		}
			
		// Coming within 30 units counts as reaching a checkpoint. When the index wraps to 0, a lap
		// is reported.
		if (Vector3.Distance(tform.position, checkPoints[ccp].position) < 30) { 
			ccp = ++ccp >= checkPoints.Length ? 0 : ccp;
			if (arrow != null) arrow.target = checkPoints[ccp];
			if (ccp == 0) gc.NextPlayerLap();
		}
		
		base.Update();
	}
	
	void OnGUI() {
		// On device boost is cleared on every GUI pass; in the editor Update has just set it from the
		// keyboard, which the next physics step must see. If both pedals are held, gas wins because
		// it is checked last.
		if (!Application.isEditor) boost = 0;
		if(GUI.RepeatButton(tormozRect,tormoz,style))
			boost = -1;
		if(GUI.RepeatButton(gazRect,gaz,style))
			boost = 1;
		if(GUI.Button(resetRect,resetTexture,style))
			Reset();
	}
	
	void Reset() {
		rbody.velocity = Vector3.zero;
		rbody.angularVelocity = Vector3.zero;
		currentEnginePower = 0;
		// Respawn at the previous checkpoint, wrapping to the last one.
		int prev = ccp - 1 < 0 ? checkPoints.Length - 1 : ccp - 1;
		tform.position = checkPoints[prev].position;
		tform.rotation = checkPoints[prev].rotation;
	}
}
