/*
 * Draws a driving HUD in the bottom-right corner: a tachometer dial with a rotating needle, a gear
 * letter or number, and the speed in KM/H. Each OnGUI call reads the MotorControl on the same
 * object for gear, RPM and speed, while Update scales font sizes against a 320-pixel design width.
 */
using UnityEngine;

public class MotorGUI : MonoBehaviour {
	public Texture2D arrow;
	public Texture2D tachoMeter;
	public GUISkin GUISkin;
	private int gear;
	public int x1;
	public int y1;
	public int x2;
	public int y2;
	public int x3;
	public int y3;
	public int x4;
	public int y4;
	public MainMenu mainMenu;
	public GUIStyle speedstyleGreen;
	public GUIStyle speedstyleRed;
	public GUIStyle speedstyleYellow;


	private int fontsize;
	public float originalWidth;							// the horizontal resolution you are designing for
	private float needleAngle = -150.0f;

	void Start(){
		mainMenu = GameObject.Find("MenuCamera").GetComponent<MainMenu>();
		originalWidth = 320.0f;
	}
	void Update(){
		// At a 1280-pixel-wide screen this gives 7 * 1280 / 320 = 28.
		fontsize =(int)(7 * Screen.width / originalWidth);
		speedstyleGreen.fontSize = fontsize;
		speedstyleRed.fontSize = fontsize;
		speedstyleYellow.fontSize = fontsize;
		speedstyleGreen.normal.textColor = Color.green;
		speedstyleRed.normal.textColor = Color.red;
		speedstyleYellow.normal.textColor = Color.yellow;
	}
	void OnGUI () {
		GUI.skin = GUISkin;
		MotorControl motor = transform.GetComponent<MotorControl>();
		gear = motor.currentGear;
		int size = (int)(Screen.width*0.3f);

		// 3000 RPM gives 150 - 175 = -25 degrees; from 5300 RPM up the clamp holds the needle at
		// 90.
		needleAngle = motor.motorRPM/20f - 175f;							//Rotation
		needleAngle = Mathf.Clamp(needleAngle, -180, 90);
	
		GUI.BeginGroup(new Rect(Screen.width -size  , Screen.height - size  , 1024*2, 768*2  ));	//Tachometer Group
		GUI.Label(new Rect(16 ,16 , size , size ), tachoMeter);
		// The saved matrix is restored after drawing so that only the needle is rotated.
		Matrix4x4 savedMatrix = GUI.matrix;
		// The pivot is in group coordinates, at the dial's centre including the 16-pixel inset.
		Vector2 pivot = new Vector2(size/2 + 16 , size/2 + 16);
		GUIUtility.RotateAroundPivot(needleAngle, pivot);
		Rect rect = new Rect(16 ,16 , size , size );
		GUI.DrawTexture(rect, arrow);
		GUI.matrix = savedMatrix;
		GUI.EndGroup();

		// The gear shows in green when positive and moving, R when moving otherwise, and N at
		// speeds of 1 or less.
		if (gear > 0 && motor.speed > 1) {
			GUI.Label(new Rect(Screen.width -Screen.width*0.14f , Screen.height - Screen.width*0.1f  , size , size ), "" + gear , speedstyleGreen);
		} else
		if (motor.speed > 1) {
			GUI.Label(new Rect(Screen.width -Screen.width*0.14f , Screen.height - Screen.width*0.1f  , size , size ), "R" , speedstyleRed);
		} else {
			GUI.Label(new Rect(Screen.width -Screen.width*0.14f , Screen.height - Screen.width*0.1f  , size , size ), "N", speedstyleRed);
		}
		GUI.Label(new Rect(Screen.width - Screen.width*0.16f, Screen.height - Screen.width*0.16f , 50+Screen.width, 50+Screen.width), ( (int) motor.speed) + " KM/H" , speedstyleYellow); //Label
	}
}
