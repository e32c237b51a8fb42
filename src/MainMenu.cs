/*
 * Runs the start menu and hands control to gameplay. Awake reads the Restart and sound PlayerPrefs
 * keys to choose between showing the menu and going straight to play. It also keeps this object
 * alive across scene loads. OnGUI draws a 320 by 480 layout scaled to the screen, where level
 * buttons enable the gameplay objects and disable this menu.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	public Texture2D BGtexture ;
	public GameObject Gameplaycameera;
	public GameObject Bike ;
	public GUIStyle plybtnstyle;
	public GUIStyle MoreGamebtnstyle ;
	public GUIStyle SoundBtnstyle ;
	public GUIStyle SoundBtnstyle2 ;

	public GUIStyle levelBtnStyle1;
	public GUIStyle levelBtnStyle2;
	public GUIStyle coinModeStyle;
	public GUIStyle vsAiStyle;

	public AudioClip Buttonclicksound ;
	public  bool sound ;
	public bool GameOver ;

	private Vector3 scale;
	public float originalWidth = 320f;
	public float originalHeight = 480f;
	public int x1 ;
	public int y1 ;
	public int x2 ;
	public int y2 ;
	public int x3 ;
	public int y3 ;
	public int x4 ;
	public int y4 ;
	public GameObject Tcons;
	public GameObject gameOptions;


	// Use this for initialization
	void Awake()
	{
		Application.targetFrameRate=60;
		if( PlayerPrefs.HasKey("Restart"))
		{

			// Restart is set to 1 by the game-over play-again button before it reloads the scene.
			// Here 0 means show the menu with gameplay objects hidden, while 1 skips the menu once
			// and clears the flag so the next load shows it again.
			if( PlayerPrefs.GetInt("Restart") == 0)
			{
				Bike.SetActive(false );
				Gameplaycameera.SetActive(false);
				Tcons.SetActive(false );

			}
			else 
			{
				gameObject.SetActive(false );
				PlayerPrefs.SetInt("Restart", 0);
			}

		}
		else {
			// First launch: store the default and hide gameplay so only the menu is visible.
			PlayerPrefs.SetInt("Restart", 0);
			Gameplaycameera.SetActive(false);
			Tcons.SetActive(false );
			Bike.SetActive(false);
		}

		// The sound key holds 1 for on and 0 for off; a missing key defaults to on and is saved.
		if( PlayerPrefs.HasKey("sound"))
		{		
			
			if( PlayerPrefs.GetInt("sound") == 1)
			{
				audio.Play ();
				sound =true ;
				
			}
			else 
			{
				sound= false ;
			}
		}
		else {
			PlayerPrefs.SetInt("sound", 1);
			audio.Play ();
			sound =true ;
			
		}


		DontDestroyOnLoad(gameObject);
	}

	void showAds(){
		AdsControl.Instance.showAds ();
	}

	 	void Start ()

		 {
				GameOver = false ;
				if(!Gameplaycameera.GetComponent<MotorCamera>().PaidVersion){
					showAds();
				}
		 }
	 
	
	void OnGUI()
	{

		// Buttons are laid out for 320 by 480; on a 640 by 960 screen the scale is 2 by 2, so the
		// first level button at (179, 221) is drawn at (358, 442).
		scale.x = Screen.width/originalWidth; // calculate hor scale
		scale.y = Screen.height/originalHeight; // calculate vert scale
		scale.z = 1;
		
		
		// this next line is needed because GUI.Label ignores GUI.matrix
		Matrix4x4 savedMatrix = GUI.matrix; // save current matrix
		// substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		
		
		
		if (Application.isLoadingLevel)
		{
			GUI.DrawTexture(new Rect(0, 0, originalWidth , originalHeight ),BGtexture );
		}
		if(! GameOver)
		
		{

			GUI.DrawTexture(new Rect(0, 0, originalWidth , originalHeight ),BGtexture );
			// Both level buttons end by deactivating this object, which stops its OnGUI, so the
			// menu is no longer drawn.
			if(GUI.Button(new Rect(originalWidth- 141,originalHeight- 209- 50,136,80), string.Empty, levelBtnStyle1))

			{	
				GameObject.Find ("GameOptions").GetComponent<GameOptions>().LoadNewLevel();
				if(sound)
				{
					AudioSource.PlayClipAtPoint( Buttonclicksound, transform.position );
				}

				Gameplaycameera.SetActive(true);
				
				if( sound == true)
				{
					Gameplaycameera.audio.Play();
				}
				else 
				{
					Gameplaycameera.audio.Stop();
				}

				Tcons.SetActive(true );
				
				Bike.SetActive(true);
				gameObject.SetActive(false );
			}
			
			if(GUI.Button(new Rect(originalWidth-141,originalHeight- 180,136,80), string.Empty, levelBtnStyle2))
				
			{	
				Application.LoadLevel("Level 2");
				GameObject.Find ("GameOptions").GetComponent<GameOptions>().LoadNewLevel();
				if(sound)
				{
					AudioSource.PlayClipAtPoint( Buttonclicksound, transform.position );
				}
				
				Gameplaycameera.SetActive(true);
				
				if( sound == true)
				{
					Gameplaycameera.audio.Play();
				}
				else 
				{
					Gameplaycameera.audio.Stop();
				}
				
				Tcons.SetActive(true );
				
				Bike.SetActive(true);
				gameObject.SetActive(false );
			}

			GUIStyle gameModeStyle;
			if(GameObject.Find ("GameOptions").GetComponent<GameOptions>().coinMode)
			{
				gameModeStyle = coinModeStyle;
			}
			else{
				gameModeStyle = vsAiStyle;
			}

			if(GUI.Button(new Rect(originalWidth-141-150,originalHeight- 180,136,80), string.Empty, gameModeStyle))
			{	
				GameObject.Find ("GameOptions").GetComponent<GameOptions>().coinMode = !GameObject.Find ("GameOptions").GetComponent<GameOptions>().coinMode;
			}
			
			// The paid check comes first, so in the paid version the button is never drawn or
			// clicked.
			if( !Gameplaycameera.GetComponent<MotorCamera>().PaidVersion && GUI.Button (new Rect( originalWidth - 142 , originalHeight- 104, 136,100), string.Empty, MoreGamebtnstyle))
				
			{
				showAds();
				if(sound)
				{
					AudioSource.PlayClipAtPoint( Buttonclicksound, transform.position );
				}
			}
			
			// Only one sound button is drawn per frame, chosen by the current state; the click
			// sound plays before muting and after unmuting, so both toggles are heard.
			if(sound)
			{
				if(GUI.Button(new Rect(20, originalHeight- 104,31,71), string.Empty, SoundBtnstyle) ) 
				{ 
					if(sound)
					{
						AudioSource.PlayClipAtPoint( Buttonclicksound, transform.position );
					}
					sound= false ;
					PlayerPrefs.SetInt("sound", 0);
					audio.Pause ();	
				}
			} 
			else
			{
				if(GUI.Button(new Rect(20, originalHeight- 104,31, 71), string.Empty, SoundBtnstyle2) )
				{
					sound = true ;  
					audio.Play();
					if(sound)
					{
						AudioSource.PlayClipAtPoint( Buttonclicksound, transform.position );
					}
					PlayerPrefs.SetInt("sound", 1);
				}
			}
			
		}

		GUI.matrix = savedMatrix;
	}
	
}
