using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shared car physics on a Rigidbody. Subclasses set boost (-1..1), steer and handbrake, and this
/// class turns them into wheel, drag, engine and steering forces.
/// </summary>
public class CarEngine : MonoBehaviour {
	
	//Public variables
	public float suspensionRange = 0.1f;
	public float suspensionDamper = 50f;
	public float suspensionSpringFront = 18500f;
	public float suspensionSpringRear = 9000f;
	public float topSpeed = 150f;
	public float accel = 50f;
	public int numberOfGears = 5;
	public float mobility = 1f;
	public Transform centerOfMass;	
	public Transform[] frontWheels;
	public Transform[] rearWheels;
	public int friction = 1000;
	public float TopRearSpeed = 15f;
	public float resetTime = 5f;
	
	//Protected variables
	protected List<Wheel> wheels;
	protected int maximumTurn = 30;
	protected int minimumTurn = 10;
	protected float boost;
	protected float steer;
	protected bool handbrake;
	/// <summary>
	/// Drag weight per local axis: x sideways, y vertical, z forward. Only x changes at runtime,
	/// through CheckHandbrake.
	/// </summary>
	private Vector3 dragMultiplier = new Vector3(3,5,1);
	protected int currentGear;
	protected float currentEnginePower = 0;
	protected Rigidbody rbody;
	protected Transform tform;
	protected Vector3 relativeVelocity;
	
    //Private variables
	private WheelFrictionCurve wfc;
	private float EngineForceMax;
	private float engineForceRear;
	private float[] engineForceValues;
	private float[] gearSpeeds;	
	private float wheelRadius;
	private float resetTimer = 0f;
	private float outResetTimer = 0f;
    private bool canSteer, canDrive = false;	
	private bool gameIsFinish;
	private Vector3 previousRelativeVelocity;
	private int wheelCount;
	private float handbrakeDirection;
	private float handbrakeXDragFactor = 0.5f;
	private float initialDragMultiplierX = 3f;

	
	public virtual void Awake () {
		rbody = gameObject.rigidbody;
		tform = gameObject.transform;
	}
	
	public virtual void Start () {
		wheels = new List<Wheel>();
		SetupWheelColliders();
		SetupCenterOfMass();
		SetupGears();
		// Kept as the ceiling that CheckHandbrake restores x drag to, so it must be read before
		// the first FixedUpdate.
		initialDragMultiplierX = dragMultiplier.x;
		// Seeds the previous-step velocity that the crash check in CalculateEnginePower compares
		// against.
		previousRelativeVelocity = rbody.velocity;
	}
	
    //Sets up the Wheel Colliders and generates the graphical wheels.
    private void SetupWheelColliders(){ 
        SetupWheelFrictionCurve();
		foreach (Transform wheelTransform in frontWheels){
			wheels.Add(SetupWheel(wheelTransform, true));
		}
		foreach (Transform wheelTransform in rearWheels){
			wheels.Add(SetupWheel(wheelTransform, false));
		}
	}
	
	//Evaluate which steering angle is appropriate for thecurrent speed
	private float EvaluateSpeedToTurn(float speed) {
		// With topSpeed 150: at 75 or above the turn is 10, at 0 it is 30, and at 37.5 it is 20.
		if(speed > topSpeed / 2) return minimumTurn;
		float t = 1 - speed / (topSpeed / 2);
		return minimumTurn + t * (maximumTurn - minimumTurn);
	}
	
	/// <summary>
	/// 0 gives 10, 0.5 gives 5.5 and 1 gives 1. Above 1 the value keeps falling (2 gives 0.1), so
	/// both branches meet at 1.
	/// </summary>
	private float EvaluateNormPower(float normPower) {
		if(normPower < 1) return 10 - normPower * 9;
		return 1.9f - normPower * 0.9f;
	}
	
	private void SetupWheelFrictionCurve(){ 
        //The extremum is the max grip at a given load given by extremumValue at a slip of extremumSlip
        //The asymptote is the grip at a given load at a given load (once the wheel is sliding) given by
        //asymptoteValue at a slip of asymptoteSlip. 
        //The extremum of the curve should be at a lower slip than the asymptote. 
        wfc = new WheelFrictionCurve();
		// UpdateFriction overwrites extremumValue and asymptoteValue every physics step and uses
		// this curve for both forward and sideways friction.
		wfc.extremumSlip = 1f;
		wfc.extremumValue = 50f;    
		wfc.asymptoteSlip = 2f;
		wfc.asymptoteValue = 25f;
		wfc.stiffness = 1f;
	}
	
	private Wheel SetupWheel(Transform wheelTransform, bool isFrontWheel){
		//create wheel collider and have it copy the given wheel's transform parameters
		GameObject wheelColliderObject = new GameObject(wheelTransform.name + "Collider");
		wheelColliderObject.transform.position = wheelTransform.position;
		wheelColliderObject.transform.rotation = wheelTransform.rotation;
		wheelColliderObject.transform.parent = tform;
		
		//create wheel graphic object and have it copy the wheel collider's transform parameters and be the child of the wheel collider. 
		GameObject wheelGraphic = new GameObject("WheelGraphic");
		wheelGraphic.transform.position = wheelTransform.position;
		wheelGraphic.transform.rotation = wheelColliderObject.transform.rotation;
		wheelGraphic.transform.parent = wheelColliderObject.transform;
		
		//create tire graphic object and have it copy the wheel graphic object's transform parameters and be the child of the wheel graphic
		GameObject tireGraphic = new GameObject("TireGraphic");
		tireGraphic.transform.position = wheelTransform.position;
		tireGraphic.transform.rotation = wheelGraphic.transform.rotation;
		tireGraphic.transform.parent = wheelGraphic.transform;
		
		//Get the wheel collider reference out
		WheelCollider wc =  wheelColliderObject.AddComponent<WheelCollider>();
		wc.suspensionDistance = suspensionRange;
		JointSpring js = wc.suspensionSpring;
		
		if(isFrontWheel)
			js.spring = suspensionSpringFront;
		else
			js.spring = suspensionSpringRear;
		
		js.damper = suspensionDamper;
		wc.suspensionSpring = js;
		
		
		
		
		//Set up Wheel Object
		Wheel w = new Wheel();
		w.Collider = wc;
		wc.sidewaysFriction = wfc;
		w.WheelGraphic = wheelGraphic.transform;
		w.TireGraphic = tireGraphic.transform;
		
		//Set the radius of the wheel collider to be half of the wheel graphic's height
		wheelRadius = wheelTransform.renderer.bounds.size.y / 2;
		w.Collider.radius = wheelRadius;
		
		//remove rotation changes caused by using the transform that this function clones
		wc.transform.localRotation = Quaternion.identity;
		
		//If front wheel make it a steering column
		if(isFrontWheel) { 
			w.SteerWheel = true;
			wheelColliderObject.name = wheelTransform.name + " Steer Column";
		}
		else{
			w.DriveWheel = true;	
		}
		
		//Make the wheel transform a child of the tire graphic
		wheelTransform.parent = tireGraphic.transform;
		
		//Return references to the wheel
		return w;
	}
	
	private void SetupCenterOfMass(){
		if(centerOfMass != null){
			rbody.centerOfMass = centerOfMass.localPosition;
		}
	}
	
	private void SetupGears(){
		// Index 0 is reverse and 1..numberOfGears are the forward gears. With topSpeed 150 and
		// ratio 0.2 the gear speeds are [30, 30, 60, 90, 120, 150].
		gearSpeeds = new float[numberOfGears + 1];
		engineForceValues = new float[numberOfGears + 1];
		float gearRatio = 0.2f;
		//Just calculates the engine force at max values on the wheel collider for each gear.
		for (int i = 0; i <= numberOfGears; i++)
		{
			//calculate speeds at lowest and highest rpm in current gear
			if(i > 1)
				gearSpeeds[i] = topSpeed * gearRatio + gearSpeeds[i-1];
			else
				gearSpeeds[i] = topSpeed * gearRatio;
		}
		
		// These caps limit forward power in CalculateEnginePower and reverse power at
		// -engineForceRear.
		EngineForceMax = SpeedToEnginePower(topSpeed);
		engineForceRear = SpeedToEnginePower(TopRearSpeed);
	}

	protected void CheckHandbrake(){
		//Slows down x-dragging while holding the handbrake
		//and makes the dragging come back when accelerating normally.
		if (handbrake){
			dragMultiplier.x = initialDragMultiplierX * handbrakeXDragFactor;
		}else{
			// After the handbrake is released, x drag grows by half its value per second until it
			// is back at the initial value. From 1.5 to 3 this takes about 1.4 s.
			dragMultiplier.x = Mathf.Clamp(dragMultiplier.x+dragMultiplier.x*Time.deltaTime/2, initialDragMultiplierX * handbrakeXDragFactor, initialDragMultiplierX);
			handbrakeDirection = 0.0f; 
		}
	}	
	
	public virtual void Update () {
		//Calculates velocity relative to transform. Useful for calculating speed stuff.
		relativeVelocity = tform.InverseTransformDirection(rbody.velocity);
		
		//Every frame the car checks it's axis and if it is flipped over
		//and  has not driven on the wheels within the resetTime,
		//the car is then "flipped back on it's wheels".
		CarIsFlipped();	
		
		//Animates the graphics attached to the wheel colliders
		UpdateWheelGraphics(relativeVelocity);
		
		//Calculates current gear
		UpdateGear(relativeVelocity);
	}
	
	/// <summary>
	/// CalculateState runs first so that canDrive and canSteer reflect this step's ground contact.
	/// CheckHandbrake runs before UpdateDrag because the drag reads dragMultiplier.x.
	/// </summary>
	public virtual void FixedUpdate () {
		//Locally relative velocity.
		relativeVelocity = tform.InverseTransformDirection(rbody.velocity);
		
		//Controls wheel spinning and engine working when hitting something or touching barriers
		CalculateState();
		
		//Moves the car towards the handling direction for a realistic feel.
		CheckHandbrake();
		
		UpdateFriction(relativeVelocity);
		
		//Calculates and applies the drag to the car, thankfully most of it is handled in this script.
		UpdateDrag(relativeVelocity);
		
		//Calculates engine power
		if(canDrive)
			CalculateEnginePower(relativeVelocity);
		
		//Applies boost and brakes if player wants to.
		ApplyBoost(canDrive, relativeVelocity);
		
		//Applies steering forces
		ApplySteering(canSteer, relativeVelocity);

	}
	
	
	
	protected void BumpCar(){
	}
	
	//Manages the visual part of the wheel colliders
	private void UpdateWheelGraphics(Vector3 relativeVelocity){
		wheelCount = -1;
		foreach (Wheel w in wheels){
			wheelCount++;
			WheelCollider wc = w.Collider;
			WheelHit hit;
			
			//Checks for collider grounding and sets up the wheels for use.
			if(wc.GetGroundHit(out hit)){ //Yes it intentionally calculates this in a weird way to try and make it smooth both physics and animation.
				// The graphic is placed at the contact point, raised by the radius, so the tire
				// sits on the ground.
				w.WheelGraphic.localPosition = (wc.transform.up * (wc.radius + wc.transform.InverseTransformPoint(hit.point).y));		
				w.WheelVelo = rbody.GetPointVelocity(hit.point);
				w.GroundSpeed = w.WheelGraphic.InverseTransformDirection(w.WheelVelo);
				
			}else{
				// In the air the wheel hangs at full suspension extension.
				w.WheelGraphic.position = wc.transform.position + -wc.transform.up * suspensionRange;
				//slow wheels if not grounded
				if (w.SteerWheel){
					w.WheelVelo*=0.99f;
				}else{
					//slow down a little slower if wheel is gaining on road.
					w.WheelVelo*=0.99f + boost*0.02f; 
				}
				w.GroundSpeed = w.WheelGraphic.InverseTransformDirection(w.WheelVelo);
			}
			
			//Steer wheel
			Vector3 steerRotation;
			if(w.SteerWheel){
				steerRotation = w.WheelGraphic.parent.localEulerAngles;
				steerRotation.y = steer*maximumTurn;
				w.WheelGraphic.parent.localEulerAngles = steerRotation;
				// Spin rate is ground speed over radius in rad/s, turned into degrees for this
				// frame. Driven wheels stay still while the handbrake is held.
				w.TireGraphic.Rotate(Vector3.right*(w.GroundSpeed.z/wc.radius)*Time.deltaTime*Mathf.Rad2Deg);
			}else if(!handbrake && w.DriveWheel){
				w.TireGraphic.Rotate(Vector3.right*(w.GroundSpeed.z/wc.radius)*Time.deltaTime*Mathf.Rad2Deg);
			}
			
		}
	}
	
	
	private void UpdateGear(Vector3 relativeVelocity){	
		// Reverse gear applies only when braking while already rolling backwards.
		if(boost < 0 && relativeVelocity.z < 0){
			currentGear = 0;
		}else{
			int gear = 1;	
			// With gear speeds [30, 30, 60, 90, 120, 150], a forward speed of 70 gives gear 3. The
			// length check stops the loop at the top gear.
			while(relativeVelocity.z > gearSpeeds[gear] && gear < gearSpeeds.Length-1){
				gear++;
			}
			
			currentGear = gear;
		}
	}
	
	//This function sets up forces that affect the car. Maintenance is heavy in this function...
	private void UpdateDrag(Vector3 relativeVelocity){
		// Quadratic drag that opposes velocity: a speed of 10 gives -100.
		Vector3 dragForce = new Vector3(-relativeVelocity.x * Mathf.Abs(relativeVelocity.x), -relativeVelocity.y * Mathf.Abs(relativeVelocity.y), -relativeVelocity.z * Mathf.Abs(relativeVelocity.z));
		Vector3 v2 =  Vector3.Scale(dragMultiplier,dragForce);
		
		//Drag multiplier is reseted at when starting race.
		//the real drag will vary depending on the speed
		//of the car and if the car is handbraking. 
		if(initialDragMultiplierX > dragMultiplier.x){
			
			//Handbrake dragging; at rest there is no sideways speed to drag, and no speed to divide by.
			if(relativeVelocity.magnitude > 0) v2.x = v2.x / (relativeVelocity.magnitude / (topSpeed / (1+2*handbrakeXDragFactor)));
			
			//Braking force goes here
			v2.z = v2.z * (1 + Mathf.Abs(Vector3.Dot(rbody.velocity.normalized,tform.forward)));
			v2 += rbody.velocity * Mathf.Clamp01(rbody.velocity.magnitude / (topSpeed));
		}else{
			
			//Regular dragging
			v2.x = v2.x * (topSpeed / relativeVelocity.magnitude);
			
		}
		
		
		
		// Below 5 units of sideways speed, a linear -20x pull takes over so slow sideways creep
		// dies out.
		if(Mathf.Abs(relativeVelocity.x) < 5f && !handbrake){
			v2.x= -relativeVelocity.x * 20; 
		}
		
		v2.x *= 1.5f;
		
		// Scaling by mass makes the effect of the tuning values independent of the car's mass.
		rbody.AddForce(tform.TransformDirection(v2) * rbody.mass * Time.deltaTime);	
	}
	
	//Updates how much the car is slipping relative to the speed and direction of the car
	private void UpdateFriction(Vector3 relativeVelocity){
		float sidewaysSpeed = Mathf.Abs(relativeVelocity.x);
		float forwardSlip = 0;
		// Mathf.Sign(0) is 1, so with no pedal pressed forwardSlip applies only while rolling
		// backwards.
		if(!HaveTheSameSign(relativeVelocity.z,boost)){
			forwardSlip=  relativeVelocity.z*relativeVelocity.z;
		}
		// friction is an int, so friction/6 truncates. With friction 1000 and sidewaysSpeed 10,
		// extremum is 900 and asymptote 800, and neither drops below 166.
		wfc.extremumValue = Mathf.Clamp(friction - (sidewaysSpeed+forwardSlip)*10, friction/6,friction);
		wfc.asymptoteValue = Mathf.Clamp(friction - (sidewaysSpeed+forwardSlip)*20, friction/6,friction);
	
		float brakeTorque = 0;
		// With no pedal pressed, the hold brake is 500 at rest and falls to 0 at 10 units of
		// forward speed.
		if(boost == 0 && Mathf.Abs(relativeVelocity.z)<10){
			brakeTorque = 500f - 50*Mathf.Abs(relativeVelocity.z);
		}
		
		foreach(Wheel w in wheels){
			w.Collider.sidewaysFriction = wfc;
			w.Collider.forwardFriction = wfc;
			w.Collider.brakeTorque = brakeTorque;
		}
	}
	
	
	//Calculates the engine power for the current gear.
	private void CalculateEnginePower(Vector3 relativeVelocity){
		
		// The power cap grows with the gear. Gear 0 gives a cap of 0, so forward power cannot
		// build in reverse.
		float forceVelocity = EngineForceMax * currentGear / numberOfGears;
		
		
		// Integer division: with 5 gears, gear 0 gives 2, gear 1 gives 1 and gear 3 gives 1,
		// always clamped to 1..3.
		float gearCoefficient = Mathf.Clamp(numberOfGears/(currentGear+2), 1, 3);

		if(handbrake){
			if(currentGear < 2 && boost != 0){ 
				currentEnginePower = Mathf.Clamp(currentEnginePower + Time.deltaTime*accel * gearCoefficient, -engineForceRear, forceVelocity);
			}else{
				currentEnginePower = Mathf.Clamp(currentEnginePower - Time.deltaTime*500, 0, forceVelocity);
			}
			
		}else if(boost > 0){
			if(currentGear > 0){
				currentEnginePower = Mathf.Clamp(currentEnginePower + Time.deltaTime * accel * gearCoefficient, -engineForceRear, forceVelocity);
			}
		}else if(boost == 0){ //Slows the rotation speed of the wheels down
			currentEnginePower = Mathf.Clamp(currentEnginePower - Time.deltaTime*500, 0, forceVelocity);
		}else if(boost < 0){
			if(relativeVelocity.z > 0){
				//Pushing brake
				currentEnginePower = Mathf.Clamp(currentEnginePower - Time.deltaTime*currentEnginePower, 0, forceVelocity);
			}else{
				currentEnginePower = Mathf.Clamp(currentEnginePower - Time.deltaTime*accel, -engineForceRear, 0) ;
			}
		}
		
		//Applies power loss from crashing behind/font. This is very crude and cheap.
		if(Mathf.Abs(previousRelativeVelocity.z)>1f&&Mathf.Abs(previousRelativeVelocity.z*0.5f)>Mathf.Abs(relativeVelocity.z)){
			currentEnginePower = 0;
		}
		
		// Stored for next step's crash comparison.
		previousRelativeVelocity = relativeVelocity;
		
	}
	
	
	
	//This function basically checks if the car is grounded or not.
	private void CalculateState(){
		canDrive = false;
		canSteer = false;
		foreach(Wheel w in wheels) {
			if(w.Collider.isGrounded) {
				if(w.SteerWheel) {
					canSteer = true;
				}
				if(w.DriveWheel) {
					canDrive = true;
				}
			}
		}
	}
	
	
	//Applies drive force to wheels.
	private void ApplyBoost(bool canDrive, Vector3 relativeVelocity){
		float finalForce = 0;
		if(canDrive){
			// A pedal opposing the motion gives a direct force of 300 × mass × boost.
			if(boost != 0 && !HaveTheSameSign(boost, relativeVelocity.z)){
				finalForce = boost * rbody.mass * 300f;
			}else if (boost == 0){
				// When coasting, a constant force of one mass unit opposes the motion.
				finalForce = -Mathf.Sign(relativeVelocity.z) * rbody.mass; 
			}else{
				finalForce = currentEnginePower * rbody.mass;
			}
			if(currentGear < 2){
				// Gears 0 and 1 get extra force: with a gear speed of 30 the factor is 30 at
				// standstill and 1 at speed 29.
				finalForce *= gearSpeeds[currentGear] / ((Mathf.Abs(relativeVelocity.z))+1);
			}
		}
		
		if(handbrake){
			finalForce += -Mathf.Sign(relativeVelocity.z) * rbody.mass; 
		}
		
		// wheels[0] is the first front wheel, and its parent's yaw is the steer angle, so the push
		// follows the steering.
		rbody.AddForce(wheels[0].WheelGraphic.parent.forward*Time.deltaTime*finalForce); //to account for non-linear velocity update
	}

	
	//Handles car turning
	private void ApplySteering(bool canSteer, Vector3 relativeVelocity){
		
		if(canSteer) {
			if(steer != 0) {	
				/* Calculate an estimte for a circular path and work backwards... 
				* This is corner radius minus half the collider size minus a small error value*/
				float turningRadius = 3f/Mathf.Sin((90-steer*maximumTurn)*Mathf.Deg2Rad); 
				
				//Angular velocity in turn
				float finalAngVel = Mathf.Clamp((relativeVelocity.z)/turningRadius,-1 - mobility/5,1 + mobility/5);
			
				// Yaw is applied by moving the transform directly, not through forces.
				tform.RotateAround(tform.position + tform.right * turningRadius * steer, tform.up, finalAngVel*Mathf.Rad2Deg*Time.deltaTime * steer); //turn car
			}
			
			//stops car from spinning 360 by itself.
			rbody.angularVelocity = new Vector3(rbody.angularVelocity.x, Mathf.Clamp(rbody.angularVelocity.y - rbody.angularVelocity.y/20, -5, 5), rbody.angularVelocity.z);
			
			//The car will rotate with drag when it is in a drift.
			if(handbrake){
				handbrakeDirection = Mathf.Clamp(rbody.angularVelocity.y*5,-1,1) * Mathf.Sign(relativeVelocity.z);
				// This needs at least two front wheels. The pivot is their world midpoint (they hang under
				// their tire graphics since setup), and speed × (1 - speed/topSpeed) makes the drift turn
				// strongest at half of top speed.
				tform.RotateAround((frontWheels[0].position + frontWheels[1].position) * 0.5f, 
					tform.up,
					rbody.velocity.magnitude*Mathf.Clamp01(1-rbody.velocity.magnitude/topSpeed)*handbrakeDirection*Time.deltaTime*5f);
			}
		}
	}
	
	
	//This function just calculates some standard values for evaluating.
	private float SpeedToEnginePower(float Speed){
		
		//Create points for the drag and torque evaluation to work with
		List<STEP> st = new List<STEP>();
		// Each speed is about the square root of its power (√5 ≈ 2.236), so the table traces speed
		// against power.
		st.Add(new STEP( 2.236f,    5));
		st.Add(new STEP( 3.162f,   10));
		st.Add(new STEP( 4.472f,   20));
		st.Add(new STEP( 5.916f,   35));
		st.Add(new STEP( 7.071f,   50));

		st.Add(new STEP(10.000f,  100));
		st.Add(new STEP(12.247f,  150));
		st.Add(new STEP(14.142f,  200));

		st.Add(new STEP(18.708f,  350));
		st.Add(new STEP(22.360f,  500));
		st.Add(new STEP(27.386f,  750));
		st.Add(new STEP(31.622f, 1000));
		st.Add(new STEP(38.700f, 1500));
		st.Add(new STEP(44.720f, 2000));
		st.Add(new STEP(50.000f, 2500));
		st.Add(new STEP(59.160f, 3500));
		st.Add(new STEP(67.082f, 4500));
		st.Add(new STEP(77.460f, 6000));
		st.Add(new STEP(86.600f, 7500));
		st.Add(new STEP(94.860f, 9000));
		st.Add(new STEP(109.540f,12000));
		st.Add(new STEP(122.470f,15000));
		
		int i;
		
		//Find the point where the speed is between the point and the point above
		for(i = 0; i < st.Count - 2; i++)
		{
			STEP step = st[i];
			if(step.Speed >= Speed) break;
		}
		
		//Solving parabolic curve of low,mid,high values
		float[] parabolaMultipliers = GetParabolaMultipliers(st[i-1].EnginePower,st[i-1].Speed,st[i].EnginePower,st[i].Speed,st[i+1].EnginePower,st[i+1].Speed);
		
		//Then we take the result and input the resulting strength value into the quadratic equation
		float c = parabolaMultipliers[2] - Speed;
		float z = Mathf.Sqrt(parabolaMultipliers[1]*parabolaMultipliers[1] - 4 * parabolaMultipliers[0] * c);
		float x = (z - parabolaMultipliers[1])/(2*parabolaMultipliers[0]);
		float result = Mathf.RoundToInt(x);
		
		return result;
	}
	
	//Creates a curve based upon the three points x1|y1,x2|y2 and x3|y3
	protected float[] GetParabolaMultipliers(float x1,float y1, float x2,float y2, float x3,float y3)
	{
		float[] result = new float[3];
		result[0] = (y3-(x3*(y2-y1)+x2*y1-x1*y2)/(x2-x1))/
			(x3*(x3-x1-x2)+x1*x2);
		result[1] = (y2-y1)/(x2-x1)-result[0]*(x1+x2);		
		result[2] = (x2*y1-x1*y2)/(x2-x1)+result[0]*x1*x2;
		return result;
	}
	
	//This inward struct just handles the parabola aspects
	private struct STEP
	{
		public float Speed;
		public float EnginePower;
		
		public STEP(float speed, float enginePower)
		{
			Speed = speed;
			EnginePower = enginePower;
		}
	}

	
	//This class basically just holds the data of the wheel for easy instantiating next to car engine and data that holds onto the emitting of the skidmarks.
	public class Wheel {
		public WheelCollider Collider;
		public Transform WheelGraphic;
		public Transform TireGraphic;
		
		public bool DriveWheel;
		public bool SteerWheel;
		
		public Vector3 LastEmitPosition = Vector3.zero;
		/// <summary>
		/// The field initializer reads Time.time when the Wheel is built, in Start.
		/// </summary>
		public float LastEmitTime = Time.time;

		public Vector3 WheelVelo = Vector3.zero;
		public Vector3 GroundSpeed = Vector3.zero;
	}


	
	//Compares the signs of two variables and return true of they do match.
	private bool HaveTheSameSign(float first, float second){
		// Mathf.Sign(0) returns 1, so zero counts as positive.
		return (Mathf.Sign(first) == Mathf.Sign(second));
	}

	private float GetGearState() {
		Vector3 relativeVelocity = tform.InverseTransformDirection(rbody.velocity);
		float prevSpeed = currentGear != 0 ? gearSpeeds[currentGear-1] : 0;
		return (relativeVelocity.z - prevSpeed)/gearSpeeds[currentGear-(int)prevSpeed]*(1f-currentGear*0.1f)+currentGear*0.1f;		
	}
	
	//Car timer for flipping the car back on it's wheels if it's down for too long.
	private void CarIsFlipped ()
	{
		Vector3 carAngle = tform.localEulerAngles;
		// Local euler z is 0..360, so a roll between 80° and 280° counts as flipped. Any upright
		// frame restarts the timer.
		if(carAngle.z > 80 && tform.localEulerAngles.z < 280) {
			resetTimer += Time.deltaTime;
		}else{
			resetTimer = 0;
		}
		
		if (resetTimer > resetTime) { 
			FlipCar();	
		}

	}
	
	//Puts the car back on its wheels.
	private void FlipCar(){
		tform.rotation = Quaternion.LookRotation(tform.forward);
		tform.rotation = Quaternion.Euler(0,tform.eulerAngles.y,tform.eulerAngles.z);        
        // The car is lifted one unit and stopped so it drops back onto its wheels.
        tform.position += Vector3.up;         
        rbody.velocity = Vector3.zero; 
        rbody.angularVelocity = Vector3.zero; 
		rbody.angularVelocity = Vector3.zero;
		resetTimer = 0;
		// Power is cleared so the car does not launch after the flip.
		currentEnginePower = 0;
	}
}
