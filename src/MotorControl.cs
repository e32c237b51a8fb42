using UnityEngine;

/// <summary>
/// Rides the bike from the Vertical (throttle, brake and reverse) and Horizontal (steering) axes, and keeps
/// the speed, gear, engine rpm and score that the camera, the HUD and the fountain read.
/// </summary>
public class MotorControl : MonoBehaviour {

	//km/h, never negative
	public float speed;
	//0 when reversing, else 1 and up by speed
	public int currentGear;
	public float motorRPM;
	//metres ridden forward
	public float score;

	//km/h gained per second at full throttle, and lost per second braking or rolling
	public float acceleration = 25f;
	public float brake = 40f;
	public float maxReverseSpeed = 20f;
	//degrees per second at full steering
	public float turnSpeed = 90f;
	//top speed of each gear in km/h, the last one the bike's top speed
	public float[] gearSpeeds = {20f, 40f, 60f, 90f, 120f};
	public float idleRPM = 1000f;
	public float maxRPM = 5000f;

	//km/h along the bike's forward direction, negative when reversing
	private float velocity;

	void Update () {
		float throttle = Input.GetAxis("Vertical");
		if(throttle != 0)
		{
			// Pushing against the way the bike rolls brakes it first.
			velocity += throttle * (throttle * velocity < 0 ? brake : acceleration) * Time.deltaTime;
		}
		else
		{
			velocity -= Mathf.Clamp(velocity, -brake * Time.deltaTime, brake * Time.deltaTime);
		}
		velocity = Mathf.Clamp(velocity, -maxReverseSpeed, gearSpeeds[gearSpeeds.Length - 1]);

		// Steering turns the bike only while it moves, the other way round when reversing.
		transform.eulerAngles += new Vector3(0, Input.GetAxis("Horizontal") * turnSpeed * Time.deltaTime * Mathf.Clamp(velocity, -1, 1), 0);
		float metres = velocity / 3.6f * Time.deltaTime;
		transform.position += transform.forward * metres;

		speed = velocity < 0 ? -velocity : velocity;
		if(metres > 0)
		{
			score += metres;
		}

		currentGear = velocity < 0 ? 0 : 1;
		while(currentGear < gearSpeeds.Length && speed > gearSpeeds[currentGear - 1])
		{
			currentGear++;
		}
		// The rpm climbs from idle to max within the gear's speed band; reverse uses the first band.
		int band = currentGear > 0 ? currentGear - 1 : 0;
		float low = band > 0 ? gearSpeeds[band - 1] : 0;
		motorRPM = idleRPM + (maxRPM - idleRPM) * Mathf.Clamp((speed - low) / (gearSpeeds[band] - low), 0, 1);
	}
}
