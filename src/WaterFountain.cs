/*
 * Switches between particle-effect boosters to match a motorcycle's speed. Update turns the
 * MotorControl speed into a level, and SetWaterBooster stops the booster at currentWaterBooster
 * before starting the new one.
 */
using UnityEngine;

public class WaterFountain : MonoBehaviour {

	public GameObject[] waterBoosters;
	ParticleSystem smallWaterB;
	/// <summary>
	/// Index of the booster that is emitting; SetWaterBooster keeps it up to date.
	/// </summary>
	public int currentWaterBooster;

	public GameObject Motorcycle;
	MotorControl motorControl;

	// Use this for initialization
	void Start () {
		waterBoosters[0].GetComponent<ParticleSystem>().enableEmission = true;
		ParticleSystem[] childSystems = waterBoosters[0].GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem child in childSystems)
			child.enableEmission = true;
		motorControl = Motorcycle.GetComponent<MotorControl> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Worked example: speed 50 gives level 1, speed 30 or less gives 0, and above 70 gives 2.
		int level = 0;
		if (motorControl.speed <= 30) {
			level = 0;		
		} else if (motorControl.speed > 30 && motorControl.speed <= 70) {
			level = 1;		
		} else if (motorControl.speed > 70) {
			level = 2;		
		}

		// Switching only when the level changes leaves emission untouched on frames where it
		// holds.
		if (currentWaterBooster != level) {
			SetWaterBooster (level);
		}
	}

	public void SetWaterBooster(int boosterLevel ){
		OffCurrentWaterBooster();
		waterBoosters[boosterLevel].GetComponent<ParticleSystem>().enableEmission = true;
		ParticleSystem[] childSystems = waterBoosters[boosterLevel].GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem child in childSystems)
			child.enableEmission = true;
		currentWaterBooster = boosterLevel;
	}

	/// <summary>
	/// Reads currentWaterBooster, so it must run before that index is overwritten.
	/// </summary>
	void OffCurrentWaterBooster()
	{		
		waterBoosters [currentWaterBooster].GetComponent<ParticleSystem>().enableEmission = false;		
		ParticleSystem[] childSystems = waterBoosters [currentWaterBooster].GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem child in childSystems)
			child.enableEmission = false;
	}
}
