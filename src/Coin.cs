using UnityEngine;

/// <summary>
/// A coin that BikeCollision attracts on touch: it flies to the player and is collected there.
/// </summary>
public class Coin : MonoBehaviour {

	public bool attracted;
	public Transform player;
	//metres per second, faster than the bike's top speed
	public float attractSpeed = 50f;

	void Update () {
		if(attracted)
		{
			Vector3 toPlayer = player.position - transform.position;
			float step = attractSpeed * Time.deltaTime;
			if(toPlayer.magnitude <= step)
			{
				Destroy(gameObject);
			}
			else
			{
				transform.position += toPlayer.normalized * step;
			}
		}
	}
}
