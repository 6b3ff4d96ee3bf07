/*
 * Turns keyboard, on-screen button or accelerometer input into steering, throttle, brake and nitro
 * commands on the attached VehicleController, after tuning that controller from the car's saved
 * data in Awake. Each Update reads input, then CarDeal rewrites the rigidbody's sideways velocity
 * through the helper followTransfrom. While grounded, Update ends stunts, or turns a bad landing
 * into an accident, and runs automatic direction correction toward the current road trigger.
 * StartTilt hangs the car under the tiltL or tiltR pivot, makes the body kinematic and carries the
 * pivot forward until the set distance is covered, when StopTilt restores parenting and physics.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameDataEditor;

[RequireComponent(typeof(VehicleController))]
public class CarInput : MonoBehaviour
{
	public string  carName="car1";
	public bool   testByPhone;
	public bool   useGSensor;
	public bool   openRepairDirection = true;
	public float  repairDirectionDeadZone = 0.1f;
	/// <summary>
	/// Seconds the player must keep steering inside the dead zone before direction correction may
	/// start; nowSelfCtrlKeepTime counts it down while grounded.
	/// </summary>
	public float  selfCtrlKeepTime = 1f;
	public float  nowSelfCtrlKeepTime;
	/// <summary>
	/// Shake amplitude in degrees for the tilt wobble; StartTilt resets it to 5 and
	/// SetTiltShakeValue raises it.
	/// </summary>
	private float  tiltShakeValue = 5;

	private float tiltSpeed;
	private float tiltDistance;
	private float nowTiltDistance;
	private bool  isTiltLeft;
	private bool  Tilting;
	private Vector3 tiltRotate;
	private float tiltYPosition;
	public  Transform tiltL;
	public  Transform tiltR;
	
	/// <summary>
	/// Current steering amount: eased toward target in button mode, replaced by the accelerometer
	/// in control type 1, and used as sideways speed during a stunt.
	/// </summary>
	public   float        value;
	public   AnimationCurve   curve;
	private  bool             up;
	private  bool             down;
	private  VehicleController car;
	private  StuntCtrl        stuntCtrl;
	/// <summary>
	/// Steering goal from the on-screen buttons: 1, -1, or 0 when neither is held.
	/// </summary>
	private  float            target;

	private float     breakDownTime;
	private bool      isbreakDown;
	private bool      isInAccident;
	//------使用氮气-----
	[Header("当前氮气值:")]
	public   float  nowNos = 5f;                //当前氮气值
	[Header("最大氮气值:")]
	public   float  maxNos =10f;                //最大氮气值
	
	private  ParticleSystem nosEffect;          //氮气喷射效果
	//-----------------
	private float fixRotationTime;
	public  float balanceHard;

	public Slider sensitivityBar;
	public float changeSpeed =3;
	public Material bodyMaterial;
	public Material wheelMaterial;
	
	public GameDataEditor.GDECarDataData cardata;//车的数据

	public bool isStop;
	void Awake()
	{
		car = GetComponent<VehicleController>();
		stuntCtrl = GetComponent<StuntCtrl>();
		GetTransFromObjs();
		LoadData();
		LoadSkin();

		// Unparented helper that CarDeal moves onto the car each frame; DestoryAll destroys it.
		GameObject go = new GameObject();
		followTransfrom = go.transform;
	}

	//加载数据
	private void LoadData()
	{
		//买到的车辆数据数据
		Main.Sington().GetGameDate().TryGetCustom (carName, out cardata);
		
		//计算汽车速度
		float sp = cardata.speed + cardata.nowEngine.speed + cardata.nowNosParts.speed + cardata.nowTyre.speed;
		// Each stat sums the base car with its engine, nitro part and tyre and is clamped to
		// 20..100, so top speed below ranges over 29..45.
		if (sp < 20) {
			sp = 20;
		}
		if (sp > 100) {
			sp = 100;
		}
		// Example: sp 60 gives top speed 37, a high-speed steering threshold of 25.9 and torque
		// 27.
		car.MaxHorizontalVelocity = (sp / 5 + 25);
		car.hightSpeedsteerAngleforSpeed = car.MaxHorizontalVelocity*0.7f;
		//计算扭矩
		car.ChangeTorque(sp / 5 + 15);
		//计算转向系数
		float ba = cardata.stabilize + cardata.nowEngine.stabilize + cardata.nowNosParts.stabilize + cardata.nowTyre.stabilize;
		if (ba < 20) {
			ba = 20;
		}
		if (ba > 100) {
			ba = 100;
		}
		// Example: ba 50 gives balanceHard 0.15, angular drag 5 and stunt times scaled by 0.8.
		balanceHard = 0.1f + ba / 1000;  
		rigidbody.angularDrag = (ba/10); 
		//计算氮气加速数值
		float nos = cardata.nos + cardata.nowEngine.nos + cardata.nowNosParts.nos + cardata.nowTyre.nos;
		if (nos < 20) {
			nos = 20;
		}
		if (nos > 100) {
			nos = 100;
		}
		// Example: nos 50 gives maxNos 8, a starting charge of 2.4, and with sp 60 boost torque 27
		// times 1.55 and a boost top speed 20 above the normal one.
		maxNos = (3+nos / 10);
		nowNos = maxNos * 0.3f;
		car.boostTorque = (sp / 5 + 15)*(1.3f+nos/200);   //氮气扭矩增加
		car.boostMaxHorizontalVelocity = car.MaxHorizontalVelocity+10+nos/5;
		//应用特技数据
		stuntCtrl.stunt0 = cardata.flyStunt [0].name;
		stuntCtrl.stunt1 = cardata.flyStunt [1].name;
		stuntCtrl.stunt2 = cardata.flyStunt [2].name;
		stuntCtrl.stunt3 = cardata.flyStunt [3].name;
		
		stuntCtrl.addNos0 = cardata.flyStunt [0].nosadd;
		stuntCtrl.addNos1 = cardata.flyStunt [1].nosadd;
		stuntCtrl.addNos2 = cardata.flyStunt [2].nosadd;
		stuntCtrl.addNos3 = cardata.flyStunt [3].nosadd;
		
		stuntCtrl.stunt0Time = cardata.flyStunt [0].keepTime*(1-ba/250);
		stuntCtrl.stunt1Time = cardata.flyStunt [1].keepTime*(1-ba/250);
		stuntCtrl.stunt2Time = cardata.flyStunt [2].keepTime*(1-ba/250);
		stuntCtrl.stunt3Time = cardata.flyStunt [3].keepTime*(1-ba/250);
		
		stuntCtrl.score0 = cardata.flyStunt [0].score;
		stuntCtrl.score1 = cardata.flyStunt [1].score;
		stuntCtrl.score2 = cardata.flyStunt [2].score;
		stuntCtrl.score3 = cardata.flyStunt [3].score;
		//皮肤数据

		if (bodyMaterial != null) {
			Texture tex = (Texture)Resources.Load (cardata.nowColor.texturePath);
			bodyMaterial.SetTexture ("_MainTex", tex);
			
			tex = (Texture)Resources.Load (cardata.nowTyre.tyrePath);
			wheelMaterial.SetTexture ("_MainTex", tex);
			wheelMaterial.SetColor ("_Color", Color.white);

			bodyMaterial.SetColor ("_Color", Color.white);
		}
	}
	//加载皮肤.改变
	private void LoadSkin()
	{
		
	}

	private void WheelsDeal()
	{

	}

	private void GetTransFromObjs()
	{
		Transform[] ts = transform.GetComponentsInChildren<Transform>();
		for (int i=0;i<ts.Length;i++) {
			if(ts[i].name == "NosEffect")
			{
				nosEffect = ts[i].GetComponent<ParticleSystem>();
			}
		}
		if (nosEffect == null) {
			Debug.Log ("no NosEffect");
		}
	}

	//重置纠正方向的计时
	private void ResetKeepSelfKeeptime()
	{
		nowSelfCtrlKeepTime = selfCtrlKeepTime;
	}

	//开始侧弯
	public bool StartTilt(Vector3 trotate,float ty,bool tisLeft,float distance,float speed)
	{
		// Left tilt is refused unless roll is between 20 and 90 degrees, right tilt unless it is
		// between 270 and 340; roll 45 allows only a left tilt.
		if (transform.eulerAngles.z < 20 || transform.eulerAngles.z > 90) {
			if (tisLeft == true) {
				return false;
			}
		}

		if (transform.eulerAngles.z > 340 || transform.eulerAngles.z < 270) {
			if (tisLeft == false) {
				return false;
			}
		}
		tiltSpeed = speed;
		isTiltLeft = tisLeft;
		Tilting = true;
		nowTiltDistance = 0;
		tiltDistance = distance;
		tiltRotate = trotate;
		tiltYPosition = ty;
		SetKinematic ();
		Vector3 r = trotate;
		tiltShakeValue = 5;
		if (isTiltLeft) {
			// The pivot is detached and the car made its child, so rotating the pivot rolls the
			// car to 50 degrees; OnComplete then starts the endless shake.
			tiltL.parent = null;
			transform.parent = tiltL;
			r.z = 50;
			tiltL.DORotate(r,0.5f).SetEase(Ease.OutBack).OnComplete(FreashShake);
		} else {
			tiltR.parent = null;
			transform.parent = tiltR;
			r.z = -50;
			tiltR.DORotate(r,0.5f).SetEase(Ease.OutBack).OnComplete(FreashShake);
		}
		return true;
	}

	public bool GetIsTilting()
	{
		return Tilting;
	}
	//摇晃值
	public void SetTiltShakeValue(float value)
	{
		// value 1 gives 10 degrees; it applies when FreashShake builds its next cycle.
		tiltShakeValue = 5+5*value;
	}
	//完成车子绕半圈恢复
	public void StopTilt()
	{
		// Pivots return under the car and their tweens are killed to end the shake loop, then
		// physics resumes and the car leaves straight ahead at tiltSpeed.
		Tilting = false;
		transform.parent = null;
		tiltL.parent = transform;
		tiltR.parent = transform;
		tiltL.DOKill (false);
		tiltR.DOKill (false);
		SetNoKinematic ();
		rigidbody.velocity = transform.forward*tiltSpeed;
	}
	
	private void FreashShake()
	{
		if (isTiltLeft) {
			// Adds the shake angle around local z and yoyos back over one second, then calls
			// itself again, so it repeats until StopTilt kills the tween.
			tiltL.DORotate(new Vector3(0,0,-tiltShakeValue),0.5f,RotateMode.LocalAxisAdd).SetLoops(2,LoopType.Yoyo).SetEase(Ease.InOutSine).OnComplete(FreashShake);
		}
		else
		{
			tiltR.DORotate(new Vector3(0,0,-tiltShakeValue),0.5f,RotateMode.LocalAxisAdd).SetLoops(2,LoopType.Yoyo).SetEase(Ease.InOutSine).OnComplete(FreashShake);
		}
	}

	public void SetKinematic()
	{
		rigidbody.isKinematic = true;
		car.HasInAirControl = false;
	}

	public void SetNoKinematic()
	{
		rigidbody.isKinematic = false;
		car.HasInAirControl = true;
	}

	public bool IsGround()
	{
		return car.isGround ;
	}

	//碰撞导致事故
	public void AddAccident()
	{
		car.SetCenterOfMass (false);
		isInAccident = true;
		Debug.Log (rigidbody.maxAngularVelocity);
		// Starts a spin of 10 radians per second around world z; FixedUpdate keeps adding torque
		// around the car's forward axis until the flag clears.
		rigidbody.angularVelocity = new Vector3 (0, 0, 10);
		InGame.single.AccidanReset ();
	}

	public void AccidenCancel()
	{
		car.SetCenterOfMass (true);
		isInAccident = false;
	}

	void FixedUpdate()
	{
		//只有事故状态扭转
		if (isInAccident) {
			rigidbody.AddTorque(transform.forward * 40000);
		}
	}

	//获取车的控制
	public VehicleController GetVehicleController()
	{
		return car;
	}

	public StuntCtrl GetStuntCtrl()
	{
		return stuntCtrl;
	}

	void Update ()
	{
		InputDeal ();

		CarDeal ();
		if (IsGround ()) {
			// A bad landing cancels the stunt and starts an accident once; a good one finishes the
			// stunt.
			if(stuntCtrl.IsBadLand())
			{
				stuntCtrl.CancelStunt();
				if(isInAccident == false)
				{
					AddAccident();
				}
			}
			else if(stuntCtrl.isStunting)
			{
				stuntCtrl.StuntOverNow();
			}

			//计算纠正方向时间
			if (nowSelfCtrlKeepTime <= 0) {
				nowSelfCtrlKeepTime = 0;
			} else {
				nowSelfCtrlKeepTime -= Time.deltaTime;
			}
			//计算打方向时间
			if (Mathf.Abs(car.steering) > repairDirectionDeadZone) {
				ResetKeepSelfKeeptime();
			}
			
			//纠正方向
			if (openRepairDirection && nowSelfCtrlKeepTime == 0 ) {

				//当打方向偏差小于等于一个死区时,或者没打方向,满足条件纠正方向				
				if (Mathf.Abs(car.steering) < repairDirectionDeadZone&&useGSensor ||target==0&&!useGSensor) {
					//执行纠正方向
					if(InGame.single.nowRoadTrigger != null)
					{
						car.StartRepairDirection(InGame.single.nowRoadTrigger.transform.forward);
					}
				} else {
					car.StopRepairDirection();
				}
			} else {
				car.isRepairDirection = false;
			}
		}
		if (Tilting) {
			if (isTiltLeft) {	
				//进度增加
				tiltL.LerpPosition(tiltL.GetPositionByChangeY(tiltYPosition),3*Time.deltaTime);
				tiltL.Translate(0,0,tiltSpeed*Time.deltaTime);
				nowTiltDistance +=  tiltSpeed*Time.deltaTime;
			} else {
				//进度增加
				tiltR.LerpPosition(tiltR.GetPositionByChangeY(tiltYPosition),3*Time.deltaTime);
				tiltR.Translate(0,0,tiltSpeed*Time.deltaTime);
				nowTiltDistance +=  tiltSpeed*Time.deltaTime;
			}
			//绕半圈结束,复原
			if (nowTiltDistance > tiltDistance) {
				StopTilt ();
			}
			// Throttle stays at -1, the value boost and OnThrottleDown use, for the whole tilt.
			InGame.single.GetCarInput().GetVehicleController().throttle = -1f;
		}
		// Nitro drains one unit per second of boost, and boost stops once the charge drops below
		// zero.
		if (nowNos > 0 && car.boost == true) {		
			nowNos -= Time.deltaTime;	
			if(nowNos<0){
				nowNos = 0;
				StopBoost();
			}
		}
	}
	
	

	//车的数值更改
	void CarDeal()
	{
		// For 0.5 seconds after a wall hit, pitch and roll spin and vertical speed are removed
		// each frame unless the body is kinematic.
		if(fixRotationTime >0)
		{
			fixRotationTime -= Time.deltaTime;
			if(!rigidbody.isKinematic )
			{
				rigidbody.angularVelocity = new Vector3 (0, rigidbody.angularVelocity.y, 0);	
				rigidbody.velocity = new Vector3 (rigidbody.velocity.x, 0, rigidbody.velocity.z);
			}
		}

		if (stuntCtrl.isStunting == false) {
			// Local x velocity in followTransfrom's frame is replaced by steering times 0.01, so
			// even full steering leaves almost no sideways slide.
			followTransfrom.position = this.transform.position;
			followTransfrom.rotation = this.transform.rotation;
			followTransfrom.SetRZ(0);
			
			Vector3 v = followTransfrom.InverseTransformVector(rigidbody.velocity);
			
			v.x = car.steering*0.01f;
			v =followTransfrom.TransformVector(v);
			
			if(!rigidbody.isKinematic )
			{
				rigidbody.velocity  = v;
				
			}
			
		} else {
			// Only the position is copied here, so the frame keeps the rotation of the last
			// non-stunt frame; sideways speed becomes value times 10, 5 for value 0.5.
			followTransfrom.position = this.transform.position;
			Vector3 v = followTransfrom.InverseTransformVector(rigidbody.velocity);
			v.x = value*10;
			v =followTransfrom.TransformVector(v);
			rigidbody.velocity = v;
		}
	}

	void InputDeal ()
	{
		// A stopped car gets throttle -1 and centred steering every frame, ignoring other input.
		if (isStop) {
			car.throttle = -1;
			car.steering = 0;
			return ;		
		}
		if (sensitivityBar != null) {
			changeSpeed = sensitivityBar.value;
		}

		if (LANVOZA.IsInEditor() && testByPhone == false)
		{
			value = Input.GetAxis ("Horizontal");
			car.steering = value;
			car.throttle = -Input.GetAxis ("Vertical");
			
			if (Input.GetKeyDown ("f")) {
				BreakDown ();
			}
			
			if (Input.GetKeyUp ("f")) {
				BreakUp ();
			}
			
			if (Input.GetKeyDown ("b")) {
				StartBoost ();
			}
			
			if (Input.GetKeyUp ("b")) {
				StopBoost ();
			}
			
			if (Input.GetKeyDown ("1")) {
				stuntCtrl.StartStunt(0);//原地掉头
			}
			
			if (Input.GetKeyDown ("2")) {
				stuntCtrl.StartStunt(1);//正透
			}
			if (Input.GetKeyDown ("3")) {
				stuntCtrl.StartStunt(2);//四驱车
			}
			if (Input.GetKeyDown ("4")) {
				stuntCtrl.StartStunt(3);//侧弯
			}
			
			if (Input.GetKeyDown ("z")) {
				AddAccident();
			}
		}
		else
		{
			// Eases value toward target at changeSpeed per second and snaps it to 0 when it points
			// the other way, so a reversal starts from centre; changeSpeed 3 reaches full lock in
			// a third of a second.
			value = Mathf.MoveTowards(value, target,changeSpeed*Time.deltaTime);

			if (value < 0 && target == 1) {
				value = 0;
			}
			if (value > 0 && target == -1) {
				value = 0;
			}


			// target is derived after the easing, so a change shows in value one frame later; with
			// both buttons held, target keeps what the last press set.
			if(up==false && down==false)
			{
				target = 0;
			}
			if(up==false && down==true)
			{
				target = -1;
			}
			if(up==true && down==false)
			{
				target = 1;
			}
			if(Main.Sington().ctrlType == 1)
			{
				// A sideways tilt of 0.5 already gives steering 1.
				value = Input.acceleration.x*2;
			}

			car.steering = value;
		}
		
		
		if (isbreakDown) {
			breakDownTime += Time.deltaTime;
			
			// While the brake is held, the handbrake is on only between 0.3 and 0.5 seconds;
			// otherwise throttle is forced to 1 each frame.
			if (breakDownTime < 0.5f && breakDownTime >0.3f) {
				car.ebreak = 1;      
				car.drifting = false;
			} else {
				car.ebreak = 0;
				car.throttle = 1;
			}
		}

	}

	
	public void StopCar()
	{
		isStop = true;
	}
	
	//引擎开关
	public void OnThrottleDown()
	{
		car.throttle =  -1;
	}
	
	public void OnThrottleUp()
	{
		car.throttle = 0;
	}
	
	public void BreakDown()
	{
		isbreakDown = true;
		breakDownTime = 0;
		if (Mathf.Abs (car.throttle) > 0.5f) {
			StartDrifting ();
		}
	}
	
	public void StartDrifting()
	{
	}
	
	public void StopDrifting()
	{
		car.StopDrifting();
	}
	
	public void BreakUp()
	{
		isbreakDown = false;
		car.ebreak = 0;
	}
	
	//加速
	public void BoostDown()
	{
		StartBoost ();
	}
	
	public void BoostUp()
	{
		StopBoost ();
	}

	public Transform followTransfrom;

	public float GetNowNosValue()
	{
		return nowNos/maxNos;
	}

	//改变氮气值
	public void ChangeNosNos(float value)
	{
		nowNos += value;
		
		if (nowNos > maxNos) {
			nowNos = maxNos;
		}
		if (nowNos < 0) {
			nowNos = 0;
		}
	}

	private void StartBoost()
	{
		if(nowNos <= 0)
		{
			return;
		}

		LANVOZASound.Single().Play2DSound("Nos",1,1,0,0);
		if (nosEffect != null) nosEffect.Play ();
		car.boost = true;
		car.throttle =-1;
	}

	private void StopBoost()
	{
		AudioController.Stop ("Nos", 0.5f);
		car.boost = false;
		if (nosEffect != null) nosEffect.Stop ();
		// Ending boost also releases the throttle.
		car.throttle = 0;
	}

	public void OnUpUp()
	{
		up = false;
	}
	public void OnUpDown()
	{
		// Pressing sets target at once; releasing only clears the flag and InputDeal recomputes
		// target.
		target = 1;
		up = true;
	}
	public void OnDownUp()
	{
		down = false;
	}
	public void OnDownDown()
	{
		target = -1;
		down = true;
	}
	
	
	public void DestoryAll()
	{
		for (int i=0;i<car.Wheels.Count;i++) {
			Destroy (car.Wheels[i].Collider.gameObject);		
		}
		
		Destroy (followTransfrom.gameObject);
		Destroy (this);
		Destroy (car);
		Destroy (rigidbody);
	}


	void OnCollisionEnter (Collision collision)
	{
		if (collision.contacts.Length > 0) {
			string other = LayerMask.LayerToName (collision.collider.gameObject.layer);
			string self = LayerMask.LayerToName (collision.contacts [0].thisCollider.gameObject.layer);
			if (self == "CarCollider" && other == "Road") {
				LANVOZASound.Single ().PlaySound ("carbodyHit", transform.position, transform, 1f, 1f, 0, 0);
				StopDrifting();
				InGame.single.DriftingHitWall();
			}
			if (other == "Wall") {
				Debug.Log("hitwall");
				// Forward speed in local space is capped at 5, so 20 becomes 5, while sideways and
				// reverse speed are kept.
				Vector3 v = transform.InverseTransformVector(rigidbody.velocity);
				if(v.z >5)
				{
					v.z = 5;
				}
				v = transform.TransformVector(v);
				rigidbody.velocity = v;
				LANVOZASound.Single ().PlaySound ("carbodyHit", transform.position, transform, 1f, 1f, 0, 0);
				fixRotationTime = 0.5f;
				InGame.single.DriftingHitWall();
				StopDrifting();
			}
			// While stunting, body contact with the road cancels the stunt and starts an accident,
			// or clears the flag if one is already running; without a stunt it just clears an
			// accident.
			if (other == "Road"&&self == "CarCollider") {
				if(stuntCtrl.isStunting)
				{
					stuntCtrl.CancelStunt();
					if(isInAccident == false)
					{
						AddAccident();
					}
					else
					{
						isInAccident = false;
					}
				}
				else if(isInAccident)
				{
					isInAccident = false;
				}
			}
		}
	}
}
