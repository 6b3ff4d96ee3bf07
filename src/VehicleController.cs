using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The car's drive. Each fixed step it looks for the road under its wheels, holds the wheels on it
/// while grounded and drives the body along its forward; in the air gravity acts alone.
/// </summary>
public class VehicleController : MonoBehaviour
{
	[System.Serializable]
	public class Wheel
	{
		public Collider Collider;
		public float radius = 0.4f;
	}

	public List<Wheel> Wheels = new List<Wheel>();

	public float steering;
	// -1 is full throttle; a positive value brakes.
	public float throttle;
	public float ebreak;
	public bool boost;
	public bool drifting;
	public bool isGround;
	public bool HasInAirControl = true;
	public bool isRepairDirection;

	public float MaxHorizontalVelocity = 30;
	public float boostMaxHorizontalVelocity = 40;
	public float hightSpeedsteerAngleforSpeed = 21;
	public float boostTorque = 30;
	public float maxSpeedOffset;

	public float torqueToAcceleration = 0.5f;
	public float steerSpeed = 90;
	public float brakeDeceleration = 15;
	public float rollDeceleration = 2;
	public float wheelSinkSpeed = 5;
	public Vector3 lowCenterOfMass = new Vector3 (0, -0.5f, 0);

	private float torque = 20;
	private bool keepUpright = true;
	private Vector3 repairDirection;
	private Rigidbody body;

	void Awake ()
	{
		body = GetComponent<Rigidbody> ();
		SetCenterOfMass (true);
	}

	public void ChangeTorque (float value)
	{
		torque = value;
	}

	/// <summary>
	/// The low centre keeps the car upright on the road; the body's own centre leaves it free to
	/// tumble, as after a crash.
	/// </summary>
	public void SetCenterOfMass (bool isLow)
	{
		keepUpright = isLow;
		body.centerOfMass = isLow ? lowCenterOfMass : Vector3.zero;
	}

	public void StartRepairDirection (Vector3 dir)
	{
		isRepairDirection = true;
		repairDirection = dir;
	}

	public void StopRepairDirection ()
	{
		isRepairDirection = false;
	}

	public void StopDrifting ()
	{
		drifting = false;
	}

	public void ClearWheelPars ()
	{
		for (int i = 0; i < Wheels.Count; i++) {
			ParticleSystem[] pars = Wheels [i].Collider.GetComponentsInChildren<ParticleSystem> ();
			for (int j = 0; j < pars.Length; j++) {
				pars [j].Stop ();
			}
		}
	}

	void FixedUpdate ()
	{
		// Each wheel casts down from above its centre; a hit within reach of the tyre counts as ground.
		// A wheel off the ground beside one on it (the wheels come in pairs, left then right) sinks toward
		// it, so a car left on two wheels rolls back onto four; a car running off a ledge keeps its pitch.
		int layer = LayerMask.GetMask ("Road");
		List<Vector3> hits = new List<Vector3> ();
		bool[] onGround = new bool[Wheels.Count];
		float rideHeight = 0;
		int grounded = 0;
		for (int i = 0; i < Wheels.Count; i++) {
			Transform w = Wheels [i].Collider.transform;
			RaycastHit hit;
			onGround [i] = Physics.Raycast (w.position + Vector3.up, Vector3.down, out hit, 1.3f + Wheels [i].radius, layer);
			hits.Add (onGround [i] ? hit.point : w.position - Vector3.up * Wheels [i].radius);
			grounded += onGround [i] ? 1 : 0;
			rideHeight += Wheels [i].radius - transform.InverseTransformPoint (w.position).y;
		}
		for (int i = 0; i < Wheels.Count; i++) {
			if (!onGround [i] && (i ^ 1) < Wheels.Count && onGround [i ^ 1]) {
				hits [i] -= Vector3.up * wheelSinkSpeed * Time.deltaTime;
			}
		}
		isGround = Wheels.Count > 0 && grounded * 2 >= Wheels.Count;
		if (body.isKinematic) {
			return;
		}
		body.useGravity = !isGround;
		if (!isGround) {
			drifting = false;
			if (HasInAirControl) {
				transform.Rotate (0, steering * steerSpeed * 0.3f * Time.deltaTime, 0, Space.World);
			}
			return;
		}

		// The body follows the ground under its four wheels: front left, front right, rear left, rear right.
		Vector3 ground = (hits [0] + hits [1] + hits [2] + hits [3]) / 4;
		Vector3 forward = (hits [0] + hits [1]) / 2 - (hits [2] + hits [3]) / 2;
		Vector3 right = (hits [1] + hits [3]) / 2 - (hits [0] + hits [2]) / 2;
		Vector3 up = Vector3.Cross (forward, right).normalized;
		if (!keepUpright) {
			Vector3 p = transform.position;
			p.y = Mathf.Max (p.y, ground.y);
			transform.position = p;
			body.velocity = new Vector3 (body.velocity.x * 0.95f, Mathf.Max (0, body.velocity.y), body.velocity.z * 0.95f);
			return;
		}
		transform.rotation = Quaternion.LookRotation (forward, up);
		// Only the height follows the ground: the wheels' feet lie straight under them, so the body keeps its place.
		Vector3 pos = transform.position;
		pos.y = (ground + up * (rideHeight / Wheels.Count)).y;
		transform.position = pos;
		body.angularVelocity = Vector3.zero;

		float speed = Vector3.Dot (body.velocity, transform.forward);
		float dt = Time.deltaTime;
		if (throttle < 0) {
			speed += -throttle * (boost ? boostTorque : torque) * torqueToAcceleration * dt;
		} else if (throttle > 0) {
			speed = Mathf.MoveTowards (speed, 0, throttle * brakeDeceleration * dt);
		} else {
			speed = Mathf.MoveTowards (speed, 0, rollDeceleration * dt);
		}
		if (ebreak > 0) {
			speed = Mathf.MoveTowards (speed, 0, ebreak * brakeDeceleration * dt);
		}
		float max = boost ? boostMaxHorizontalVelocity : MaxHorizontalVelocity * (1 + maxSpeedOffset);
		speed = Mathf.Clamp (speed, 0, max);

		// The handbrake while steering at speed starts a drift; it lasts while the steering does.
		if (ebreak > 0 && Mathf.Abs (steering) > 0.3f && speed > 10) {
			drifting = true;
		}
		if (Mathf.Abs (steering) < 0.1f || speed < 5) {
			drifting = false;
		}

		float steer = steering * steerSpeed * Mathf.Clamp01 (speed / 5);
		if (speed > hightSpeedsteerAngleforSpeed) {
			steer *= 0.5f;
		}
		if (drifting) {
			steer *= 1.5f;
		}
		transform.Rotate (0, steer * dt, 0, Space.Self);
		if (isRepairDirection) {
			Vector3 dir = Vector3.ProjectOnPlane (repairDirection, up);
			if (dir.sqrMagnitude > 0.001f) {
				transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.LookRotation (dir, up), 60 * dt);
			}
		}
		body.velocity = transform.forward * speed;
	}
}
