using UnityEngine;

public class WaterFountain : MonoBehaviour {

	public GameObject[] waterBoosters;
	ParticleSystem smallWaterB;
	public int currentWaterBooster;

	public GameObject Motorcycle;
	MotorControl motorControl;

	// Use this for initialization
	void Start () {
		waterBoosters[0].GetComponent<ParticleSystem>().enableEmission = true;
		ParticleSystem[] childHard = waterBoosters[0].GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem pp in childHard)
			pp.enableEmission = true;
		motorControl = Motorcycle.GetComponent<MotorControl> ();
	}
	
	// Update is called once per frame
	void Update () {
		int ss = 0;
		// Speed 30 maps to level 0, 50 to level 1 and 71 to level 2, so waterBoosters needs at
		// least three entries.
		if (motorControl.speed <= 30) {
			ss = 0;		
		} else if (motorControl.speed > 30 && motorControl.speed <= 70) {
			ss = 1;		
		} else if (motorControl.speed > 70) {
			ss = 2;		
		}

		// Switching only when the level changes avoids re-enabling emission every frame.
		if (currentWaterBooster != ss) {
			SetWaterBooster (ss);
		}
	}

	public void SetWaterBooster(int boosterLevel ){
		// This must run before currentWaterBooster is reassigned, because it turns off whichever
		// level that index still names.
		OffCurrentWaterBooster();
		waterBoosters[boosterLevel].GetComponent<ParticleSystem>().enableEmission = true;
		ParticleSystem[] childHard = waterBoosters[boosterLevel].GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem pp in childHard)
			pp.enableEmission = true;
		currentWaterBooster = boosterLevel;
	}

	void OffCurrentWaterBooster()
	{		
		waterBoosters [currentWaterBooster].GetComponent<ParticleSystem>().enableEmission = false;		
		ParticleSystem[] childHard = waterBoosters [currentWaterBooster].GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem pp in childHard)
			pp.enableEmission = false;
	}
}
