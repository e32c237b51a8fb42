using UnityEngine;

/// <summary>
/// Holds the game mode chosen in the menu across level loads and applies it to the loaded level.
/// </summary>
public class GameOptions : MonoBehaviour {

	//coin mode keeps the level's coins, vs AI clears them
	public bool coinMode = true;

	void Awake()
	{
		// As with AdsControl, a copy arriving with a later scene destroys itself, so the mode chosen
		// in the menu holds.
		if(FindObjectsOfType(typeof(GameOptions)).Length > 1)
		{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
	}

	// Called by the level buttons and every gameplay frame, so it only removes what is still there.
	public void LoadNewLevel()
	{
		if(!coinMode)
		{
			foreach(Coin coin in FindObjectsOfType(typeof(Coin)))
			{
				Destroy(coin.gameObject);
			}
		}
	}
}
