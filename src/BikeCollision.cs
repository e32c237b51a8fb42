/*
 * Ends the run when the rider's trigger touches anything not tagged Tcont, Coin or Ramp, flagging
 * game over on the main camera and swapping the motorcycle for a Bike prefab; coins touched are
 * instead set to fly toward this transform.
 */
using UnityEngine;

public class BikeCollision : MonoBehaviour
{
	public MotorCamera motorCameraScript;
	public GameObject Bike ;
	private void OnTriggerEnter(Collider collision)
	{
		// Handle hitting an obstacle
		if(collision.gameObject.tag !="Tcont" && collision.gameObject.tag !="Coin" && collision.gameObject.tag !="Ramp")
		{
			motorCameraScript = GameObject.Find("Main Camera").GetComponent<MotorCamera>();
			motorCameraScript.GameOvervariable =true;

			if(GameObject.Find ("Motorcycle") )
			{
				GameObject.Find ("Motorcycle").SetActive(false);
			}
			Instantiate(Bike , gameObject.transform.position , Random.rotation);
			Destroy(GameObject.Find ("Boost"));
		}
		if (collision.gameObject.tag =="Coin"){
			collision.gameObject.GetComponent<Coin>().attracted = true;
			collision.gameObject.GetComponent<Coin>().player = transform;
		}
	}
}
