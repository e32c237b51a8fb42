using UnityEngine;

/// <summary>
/// Chase camera that follows the target, cycles fixed views and draws the in-run and game over GUI.
/// </summary>
public class MotorCamera : MonoBehaviour {
	
	//our rider to track
	public Transform target;
	
	public float smooth = .3f;
	
	public float distance = 5f;
	
	//our height from the ground to be
	public float haight = 5f;
	
	public float Angle = 20f ;

	//layers that block the camera's line of sight
	public LayerMask lineOfSightMask = 0;
	
	//Camera rotation fix
	private float yVelocity = 0f;
	private float xVelocity = 0f;
	
	//our camera positions to switch between
	public Transform[] cameraSwitchView;
	
	//current position
	private int currentView = 0;
	
	//backward angle for the camera 0 normally and 180 when reversing
	private float backAngle = 0.0F;
	
	//gui skin to apply
	public GUISkin Skin;
	
	//our bike to holder
	public GameObject bike ;
	
	public GameObject MenuCamera ;
	
	public int highscore; 
	
	//bool for GameOver conditions
	public bool GameOvervariable =false;

	// this is a GUIStyle for showing "Game over"
	public GUIStyle gameoverstyle;

	public GUIStyle scorestyle ;
	
	
	// this is a GUIStyle for the Play again button
	public GUIStyle playagainbutton;
	
	// this is a GUIStyle for the Game center score button
	public GUIStyle gamecenterbutton;
	
	// this is a GUIStyle for the Main Menu button
	public GUIStyle homebutton;
	
	public GUIStyle cameraSwitichbutton ;
	
	public GUIStyle freegames ;

	//crash sound
	public AudioClip Crashsound ;
	
	//whether the game over ad and score report are still pending
	public bool showads ;
	
	public int score ;

	// Paid or free version, gets changed manually when making the paid version
	public bool PaidVersion;

	//Boost UI indicator
	public Transform boostTex ;
	public Texture darkTex;
	
	private Vector3 scale;
	
	public int x1 ;
	public int y1 ;
	public int x2 ;
	public int y2 ;
	private float originalWidth = 1024f; 
	private float originalHeight = 768f; 

	/// <summary>
	/// Only logs the result.
	/// </summary>
	private void Reportscorecallback(bool success) {
		if (success) {
			Debug.Log("report score successfully");
		} else {
			Debug.Log("report score not successful");
		}
	}
	
	void Start()
	{
		//authenticate the local user with the social platform
		Social.localUser.Authenticate(Reportscorecallback);

		showads = true ;
		GameOvervariable = false ;
		AdsControl.Instance.cacheAds ();
	}

	void showAds(){
		if(!PaidVersion)
		AdsControl.Instance.showAds ();
	}

	// Update is called once per frame
	void Update () 
	{
		if(!GameOvervariable)
		{
			
			
			MotorControl motor = target.GetComponent<MotorControl>();	
			// Rounded to whole points, so a motor score of 12.6 becomes 13.
			score= (int)Mathf.Round(motor.score) ;
			
			//movepan for fov effect when chasing
			gameObject.camera.fieldOfView = Mathf.Clamp(motor.speed / 20 + 60, 60, 70);
			
			
			//Only update camera if in desired state
			if(currentView == 0)
			{
				//Reversing rotation
				if(motor.currentGear == 0 && motor.speed > 2)
				{
					backAngle = 180.0f;
				}
				else
				{
					backAngle = 0.0f;
				}
				
				//The amount of degree's to rotate around the y-axis
				float yAngle = Mathf.SmoothDampAngle(transform.eulerAngles.y, target.eulerAngles.y + backAngle, ref yVelocity, smooth);
				
				//The amount of degree's to rotate around the x-axis
				float xAngle = Mathf.SmoothDampAngle(transform.eulerAngles.x, target.eulerAngles.x + Angle, ref xVelocity, smooth);
				
				//Applying rotation and movement to our camera
				transform.eulerAngles = new Vector3(xAngle, yAngle, 0);
				//GoBehind the target when target has collision
			
		
				var wantedRotation = transform.rotation;
				//our direction cast variable to take the target position and subtract from the camera
				var direction = wantedRotation * -Vector3.forward;
				//this makes our camera follow the target untill he collides with a cone on the track
				var sightDistance = AdjustLineOfSight(target.position + new Vector3(0, haight, 0), direction);
				//handling the actual calculations/movement/and collison with the camera
				transform.position = target.position + new Vector3(0, haight, 0) + (direction * sightDistance);
			
			
				
			}
			else
			{
				//use the selected fixed camera view
				transform.position = cameraSwitchView[currentView - 1].position;
				// At 60 fps this moves about a sixth of the remaining rotation each frame.
				transform.rotation = Quaternion.Lerp(transform.rotation, cameraSwitchView[currentView - 1].rotation, Time.deltaTime * 10);
			}
		}	GameObject.Find ("GameOptions").GetComponent<GameOptions>().LoadNewLevel();
	}
	
	
	float AdjustLineOfSight(Vector3 origin, Vector3 direction)
	{
		RaycastHit hit;
		
		//Just check if we colliding with any objects, and if so jus return the distance from the target position
		if(Physics.Raycast(origin, direction, out hit, distance, lineOfSightMask.value))
		{
			return hit.distance;
		}
		else
		{
			return distance;
		}
	}

	public  void OnGUI(){
		// This GUI uses a 1024x768 reference layout.
		scale.x = Screen.width/originalWidth; // calculate hor scale
		scale.y = Screen.height/originalHeight; // calculate vert scale
		scale.z = 1;


		// this next line is needed because GUI.Label ignores GUI.matrix
		Matrix4x4 savedMatrix = GUI.matrix; // save current matrix
		// substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);


		//apply our skin for this GUI call
		GUI.skin = Skin;
		
		
		
		//if we have a game over then bring up our game over screen for the player to reset to try again
		if(GameOvervariable)  
		{

			boostTex.gameObject.SetActive(false);

			// OnGUI runs several times per frame. This flag limits the crash sound, the ad and the
			// score report to once per game over, and Start sets it again.
			if(showads )
			{
				AudioSource.PlayClipAtPoint( Crashsound, transform.position );
				 showAds ();
				showads = false ;

				if(PaidVersion){
					Social.ReportScore(score, "PAID_LEADERBOARD_ID", Reportscorecallback);
				}
				else{
					Social.ReportScore(score, "FREE_LEADERBOARD_ID", Reportscorecallback);
				}


			}
			
			// A higher score is stored, and the first run stores its score as is.
			if( PlayerPrefs.HasKey("HighScore"))
				
			{	
				
				if( PlayerPrefs.GetInt("HighScore") < score  )
				{
					
					PlayerPrefs.SetInt("HighScore", score);
					highscore = score ;
					
				}
				else{  
					
					highscore= PlayerPrefs.GetInt("HighScore") ;
				}
				
			}	else{
				
				PlayerPrefs.SetInt("HighScore", score);
				highscore= score ;
				
			}

			GUI.DrawTexture(new Rect(0, 0, originalWidth , originalHeight ),darkTex );

			GUI.Label (new Rect (originalWidth -  512 - 80 ,originalHeight - 704 , 480,160), "GameOver", scorestyle);
			GUI.Label (new Rect (originalWidth -  796 ,originalHeight - 491 , 480,160), "Highscore :", scorestyle);
			GUI.Label (new Rect (originalWidth -  800  ,originalHeight - 379 , 480,160), "Score :", scorestyle);
			GUI.Label (new Rect (originalWidth -  339  ,originalHeight - 486 , 480,160), highscore.ToString () , scorestyle);
			GUI.Label (new Rect (originalWidth -  339  ,originalHeight - 379 , 480,160), score.ToString () , scorestyle);
			
			
			//if we press the button then we go back to the main menu level.
			if(GUI.Button(new Rect(originalWidth - 972 , originalHeight - 128 , 144, 112), string.Empty, homebutton))
				
			{
				showAds ();
				//kill the instantiated object camera
				Destroy (GameObject.Find ("MenuCamera"));
				
				Application.LoadLevel("Level 1");
			}
			
			
			//if we press the button then we need to restart from the just ended level.
			if(GUI.Button(new Rect(originalWidth - 435, originalHeight - 200 , 320, 112), string.Empty, playagainbutton))
				
			{
				// This tells MainMenu.Awake to skip the menu after the reload.
				PlayerPrefs.SetInt("Restart", 1); 
				Destroy(GameObject.Find ("MenuCamera"));
				Application.LoadLevel(Application.loadedLevel);
				
			}
				if( ! PaidVersion && GUI.Button (new Rect( originalWidth - 819 , originalHeight-200 , 320, 112), string.Empty, freegames))
			{
				showAds ();

			}
		}
		else
		{
			
			
			if(GUI.Button(new Rect(originalWidth - 102  , 4 , 96, 89), string.Empty, cameraSwitichbutton))
			{
				// Wraps back to the chase view after the last fixed view. With an empty array,
				// currentView always returns to 0.
				currentView++;
				if(currentView > cameraSwitchView.Length)
					currentView = 0;
			}

			
		}
		
		
		
		
		GUI.matrix = savedMatrix;
	}
}
