/*
 * Runs the camera and round flow of the shot game. Update orbits the camera around the mother ball
 * using joystick values read by reflection. Fire pushes the mother ball along the flattened view
 * direction, and checkStop then polls until every ball is still or in the hole. Once that happens,
 * FixedUpdate recenters the camera, decides a win (8 balls in) or a loss (shot limit reached), and
 * switches among three looping background tracks. OnGUI draws the menu, tutorial, force slider and
 * shot counter. hitFlag and isStop gate each phase: between a shot and its settling, camera input
 * and new shots are blocked.
 */
using UnityEngine;

public class control : MonoBehaviour
{
	public bool isShowDebugLog = false;
	/// <summary>
	/// Multiplied by vSliderValue to give the force in Fire.
	/// </summary>
	public float factVelocity = 200;
	public int speed = 5;
	/// <summary>
	/// Number of shots allowed per game. It also feeds the counter label and the last-five-shots
	/// music switch.
	/// </summary>
	private int hitCntMax = 45;

	public int topForce = 100;
	public int bottomForce = 10;
	/// <summary>
	/// Starts at (100 + 10) * 0.8 = 88, inside the slider's 10 to 100 range.
	/// </summary>
	public float vSliderValue = (100+10)*0.8f;
	
	
	private GameObject motherBall;
	private LineRenderer motherBallLine;
	
	private GameObject Ball_1;
	private GameObject Ball_2;
	private GameObject Ball_3;
	private GameObject Ball_4;
	private GameObject Ball_5;
	private GameObject Ball_6;
	private GameObject Ball_7;
	private GameObject Ball_8;
	
	public GUISkin customSkin;
	private Vector3 axisX = Vector3.right;
	
	/// <summary>
	/// True from a shot until FixedUpdate sees isStop again. While it is set, Update skips all
	/// camera control and Fire refuses.
	/// </summary>
	private bool hitFlag = false;
	/// <summary>
	/// Set by checkStop: true once every ball is still or in the hole.
	/// </summary>
	private bool isStop = true;
	
	/// <summary>
	/// Seconds before the first checkStop after a shot; later checks repeat every 0.1 s.
	/// </summary>
	private int oneTurnTime = 1;
	
	/// <summary>
	/// Truncated x and z of the mother ball at the moment of a shot, reset to zero by initData.
	/// </summary>
	private int mBallPosxLast = 0;
	private int mBallPoszLast = 0;
	
	
	private Rect LayoutConfigForceSlider;
	private Rect LayoutConfigHitCntTip;
	private Rect LayoutConfigStringTip;
	private Rect LayoutConfigStringTip2;
	private Rect LayoutConfigMenuBoxAllScreen;
	private Rect LayoutConfigMenuBoxTopRight;
	private Rect LayoutConfigMenuBoxButton1;
	private Rect LayoutConfigMenuBoxButton2;
	private Rect LayoutConfigMenuBoxButton3;
	private Rect LayoutConfigMenuBoxButton4;
	private Rect LayoutConfigMenuBoxTopRight_Button1;
	private Rect LayoutConfigTutorial;
	private Rect LayoutConfigTutorialNext;
	
	public bool showMenu = false;
	public int hitCnt = 0;
	public int inHoleCnt = 0;
	/// <summary>
	/// 0 while playing, 1 after a win, 2 after a loss. FixedUpdate sends it back to 0 through
	/// initData in the same tick it is set.
	/// </summary>
	public int gameResult = 0;
	/// <summary>
	/// Set to 1 when a game ends and cleared only by the Replay button.
	/// </summary>
	public int gameIsStop = 0;
	
	private GameObject sun;
	private GameObject bg1;
	private GameObject bg2;
	private GameObject bg3;
	
	/// <summary>
	/// Mark which background track is playing, so each switch in FixedUpdate runs once instead of
	/// restarting its track every tick.
	/// </summary>
	private bool bgNormalIsSet = false;
	private bool bgWillWinIsSet = false;
	private bool bgWillLostIsSet = false;
	
	private int ENUM_STATE_NORMAL = 1;
	private int ENUM_STATE_WILL_WIN = 2;
	private int ENUM_STATE_WILL_LOST = 3;
	private int ENUM_STATE_WILL_END = 4;
	
	/// <summary>
	/// Held-button flags set by the arrow handlers. While one is set, Update moves the camera 20
	/// units per second.
	/// </summary>
	public bool IsGoNear = false;
	public bool IsGoFar = false;
	
	/// <summary>
	/// 0 hides the tutorial; 1 to 5 select the step text OnGUI shows.
	/// </summary>
	private int tutorialStep = 0;
	private string strTutorialStep_1 = "1.\n" + "Goal: hit every planet(ball with red halo) into the wormhole (spherical blue halo)！";
	private string strTutorialStep_2 =  "2.\n" + "Click the round button on the right : shot the yellow ball straight ahead.\n"+
													"Drag the slider on the right : adjust the intensity of shoting.";
	private string strTutorialStep_3 = "3.\n" + "Drag the joystick on the left: adjust the viewing angle.\n"+
													"The arrow button on the right: pull away or closer the camera lens.";
	private string strTutorialStep_4 = "4.\n" + "45 rounds per game.\n"+
													"You can hit the yellow ball again when each ball stops in the purple box.";
	private string strTutorialStep_5 = "5.\n" + 	"Please put on your earphone.";
	
	/// <summary>
	/// Filled by wormHole when a ball enters and emptied by it five seconds later. OnGUI shows it
	/// only while it is non-empty.
	/// </summary>
	public string strShowWhoIsInHole = string.Empty;
	

	
	 

	
	public int joystick_x;
	public int joystick_y;
	// Use this for initialization
	void Start ()
	{
		// Every lookup is by exact scene object name, so renaming one of these objects breaks the
		// references used by Update, checkStop and initBallPos.
		motherBall = GameObject.Find ("Sphere_motherBall");
		motherBallLine = (LineRenderer)motherBall.GetComponent ("LineRenderer");
		Ball_1 = GameObject.Find ("Sphere_earth");
		Ball_2 = GameObject.Find ("Sphere_jupiter");
		Ball_3 = GameObject.Find ("Sphere_mars");
		Ball_4 = GameObject.Find ("Sphere_mercury");
		Ball_5 = GameObject.Find ("Sphere_neptune");
		Ball_6 = GameObject.Find ("Sphere_saturn");
		Ball_7 = GameObject.Find ("Sphere_uranus");
		Ball_8 = GameObject.Find ("Sphere_ven");
		sun = GameObject.Find ("O_sun");
		bg1 = GameObject.Find ("O_sound_bg1");
		bg2 = GameObject.Find ("O_sound_bg2");
		bg3 = GameObject.Find ("O_sound_bg3");
		
		// No track flag is set yet, so bg1 starts looping and bg2 and bg3 are stopped.
		initBgSound ();
		// The rectangles are computed once from the current screen size and don't follow later
		// size changes unless this is called again.
		GUILayoutRegenerate ();
	}
	
	void Update ()
	{
		// Camera control runs only while no shot is in progress. This object's own AudioSource is
		// restarted whenever it has stopped.
		if(!hitFlag){
			if(!audio.isPlaying)
				audio.Play ();
			
			// The float fields x and y are read by reflection from the component named
			// BilliardsJoystickEvent. The casts require both fields to be floats.
			Component theComponent = GetComponent("BilliardsJoystickEvent");
			System.Reflection.FieldInfo xField = theComponent.GetType().GetField("x");
			float x = (float)xField.GetValue(theComponent);
			
			System.Reflection.FieldInfo yField = theComponent.GetType().GetField("y");
			float y = (float)yField.GetValue(theComponent);
			
			
			
			
			
			
			// Near-full deflection turns at full rate and anything less at a fifth. For example, x
			// = 0.95 turns 0.95 degrees this frame, while x = 0.5 turns only 0.1.
			float speedFactor =(x > 0.9f || x < -0.9f)?1:0.2f;
			
			transform.RotateAround (//"rotate around" method
			        motherBall.transform.position, 				//1.around who
			        Vector3.up, 								//2.in the direction of position 
			        -x * speedFactor										
			        );											//3. speed
			
			
			
			Vector3 Vec_CameraToBall = transform.position - motherBall.transform.position;
			
			// Angle between the ball-to-camera vector and world up; 0 means directly above the
			// ball.
			float angleCameraToBall = Vector3.Angle (Vec_CameraToBall, Vector3.up);
			
			// Pitch is kept between 30 and 80 degrees from vertical. Inside that band any y tilts
			// the camera. At or above the top edge only negative y applies, and at the bottom edge
			// only positive y; for example, at 25 degrees only y < 0 passes.
			if ((angleCameraToBall > 30 && angleCameraToBall < 80) ||
				(angleCameraToBall <= 30 && y < 0) ||
				(angleCameraToBall >= 80 && y > 0)) {
				
				transform.RotateAround (//"rotate around" method
				        motherBall.transform.position, 				//1.around who
				        transform.right, 							//2.in the direction of position 
				        y * 0.5f										//3. speed
				        );
			}
			
			
			// Rotating around the ball keeps this distance unchanged. Zooming stops once the
			// distance passes 5 (near) or 40 (far).
			float distanceToBall = Vec_CameraToBall.magnitude;
			if (IsGoNear && (distanceToBall > 5)) {
				transform.Translate (Vector3.forward * Time.deltaTime * 20);
			}

			if (IsGoFar && (distanceToBall < 40)) {
				transform.Translate (-Vector3.forward * Time.deltaTime * 20);
			}


			// Re-aiming after moving keeps the ball centered and sets the forward direction that
			// Fire shoots along.
			transform.LookAt (motherBall.transform);
		}
	} 

	
	// Shoots the mother ball in the camera's direction
	void Fire ()
	{
		// A shot needs an idle camera, every ball settled and no finished game.
		if (!hitFlag && isStop && gameResult == 0) {
			
			Vector3 giveForceDirection  = transform.TransformDirection (Vector3.forward);
			// Flattened and renormalized so the shot stays on the table plane, as strong whatever the
			// camera pitch.
			giveForceDirection.y = 0;
			giveForceDirection = Vector3.Normalize (giveForceDirection);
			
			
			// Force is slider value times factVelocity; for example, 88 * 200 = 17600 along the
			// flattened direction.
			motherBall.rigidbody.AddForce (giveForceDirection * vSliderValue * factVelocity);
			
			// These two flags lock out camera input and further shots until checkStop and
			// FixedUpdate clear them.
			hitFlag = true;
			isStop = false;
			
			mBallPosxLast = (int)motherBall.transform.position.x;
			mBallPoszLast = (int)motherBall.transform.position.z;
			
			// Schedules the first settle check after oneTurnTime seconds; checkStop then
			// reschedules itself.
			Invoke ("checkStop", oneTurnTime);
			
			// Shot count is checked against hitCntMax in FixedUpdate; the loss triggers once the
			// 45th shot has settled.
			hitCnt++;
		}
	}
	
	/// <summary>
	/// The up arrow moves the camera away and the down arrow moves it closer. The matching _Up
	/// handlers clear both flags, so zooming lasts only while the button is held.
	/// </summary>
	public void btnArrowUp_Down(){
		IsGoNear=false;
		IsGoFar=true;
	}
	
	public void btnArrowDown_Down(){
		IsGoNear=true;
		IsGoFar=false;
	}
	
	
	public void btnArrowUp_Up(){
		IsGoNear=false;
		IsGoFar=false;
	}
	
	public void btnArrowDown_Up(){
		IsGoNear=false;
		IsGoFar=false;
	}
	
	// Update is called per physic tick.
	void FixedUpdate ()
	{
		// Runs once per shot after settling, then clears hitFlag so Update resumes camera control.
		if (hitFlag  && isStop) {
			
			float x = motherBall.transform.position.x;
			float z = motherBall.transform.position.z;
			
			Vector3 posCurrent = transform.position;
			
			// finalPos is the x/z midpoint between ball and camera at height 5. For example, a
			// ball at x 4, z 0 and a camera at x 10, z 6 give (7, 5, 3).
			float posX = (x + posCurrent.x) / 2;
			float posZ = (z + posCurrent.z) / 2;
			
			int posY = 5;
			
			Vector3 finalPos = new Vector3 (posX, posY, posZ);
			
			transform.Translate (x, 5 , z);
			
			// Lerp clamps its factor to 1, so once Time.time passes one second the camera is set
			// to finalPos outright.
			transform.position = Vector3.Lerp (posCurrent, finalPos, Time.time );
			
			hitFlag = false;
		}
		// Eight pocketed balls mean a win. The loss test below also requires the last shot to have
		// settled.
		if (inHoleCnt >= 8) {
			gameResult = 1; // You won!
			gameIsStop = 1; // gameIsStop
		}
		
		if (hitCnt >= hitCntMax && isStop) {
			gameResult = 2; // You lost!
			gameIsStop = 1; // gameIsStop
		}
		
		
		// The will-win track plays with 6 or 7 balls in and more than five shots left. For
		// example, 6 in after 38 shots (7 left) switches to bg2 once.
		if (inHoleCnt >= 6 && inHoleCnt < 8 &&
				(hitCntMax - hitCnt) > 5 && !bgWillWinIsSet) {
			print ("will win");
			
			bg1.audio.Stop ();
			bg3.audio.Stop ();
			bg2.audio.Play ();
			bgNormalIsSet = false;
			bgWillLostIsSet = false;
			bgWillWinIsSet = true;
		}
		
		// With five or fewer shots left, bg3 takes over whatever else is playing, for example from
		// shot 40 of 45.
		if ((hitCntMax - hitCnt) <= 5 && !bgWillLostIsSet) {
			bg1.audio.Stop ();
			bg2.audio.Stop ();
			bg3.audio.Play ();
			bgNormalIsSet = false;
			bgWillWinIsSet = false;
			bgWillLostIsSet = true;
		}
		
		
		
		// initBgSound runs first and restarts bg1 if a warning track was playing. initData then
		// puts gameResult back to 0 in this same tick, so the ending stays visible only through
		// gameIsStop and the opened menu.
		if (gameResult == 1) {
			
			initBgSound ();
			
			initData ();
			showMenu = true;
		} else if (gameResult == 2) {
			
			initBgSound ();
			
			initData ();
			showMenu = true;
		}
			
	}

	
	public void checkStop(){
		// The mother ball must be still, and each of the eight other balls either still or in the
		// hole.
		if (((ball)motherBall.GetComponent(typeof(ball))).IsStop() &&
			(((ball)Ball_1.GetComponent(typeof(ball))).isInTheHole || ((ball)Ball_1.GetComponent(typeof(ball))).IsStop()) &&
			(((ball)Ball_2.GetComponent(typeof(ball))).isInTheHole || ((ball)Ball_2.GetComponent(typeof(ball))).IsStop()) &&
			(((ball)Ball_3.GetComponent(typeof(ball))).isInTheHole || ((ball)Ball_3.GetComponent(typeof(ball))).IsStop()) &&
			(((ball)Ball_4.GetComponent(typeof(ball))).isInTheHole || ((ball)Ball_4.GetComponent(typeof(ball))).IsStop()) &&
			(((ball)Ball_5.GetComponent(typeof(ball))).isInTheHole || ((ball)Ball_5.GetComponent(typeof(ball))).IsStop()) &&
			(((ball)Ball_6.GetComponent(typeof(ball))).isInTheHole || ((ball)Ball_6.GetComponent(typeof(ball))).IsStop()) &&
			(((ball)Ball_7.GetComponent(typeof(ball))).isInTheHole || ((ball)Ball_7.GetComponent(typeof(ball))).IsStop()) &&
			(((ball)Ball_8.GetComponent(typeof(ball))).isInTheHole || ((ball)Ball_8.GetComponent(typeof(ball))).IsStop())
		) {
			isStop = true;
		}else{
			isStop= false;
			
		}
			
		
		
		
		
		
		// Polls every 0.1 s; the chain ends on the first call that finds everything settled.
		if (!isStop) {
			Invoke ("checkStop", 0.1f);
		} 
		
	}
	
	void OnGUI (){
		
		GUI.skin = customSkin;
		
		// The Menu button toggles the menu, and opening it also hides any tutorial.
		if(GUI.Button(LayoutConfigMenuBoxTopRight_Button1, "Menu")){
			if(!showMenu){
				showMenu=true;
				tutorialStep=0;
			}else{
				showMenu=false;
			}
			
		}
		
		if(showMenu){
			if(GUI.Button(LayoutConfigMenuBoxButton1, "Quit")){
				Application.Quit ();
			}
			
			// Replay resets the counters, returns all nine balls to their start positions and
			// clears gameIsStop.
			if(GUI.Button(LayoutConfigMenuBoxButton2, "Replay")){
				
				initData();
				initBallPos();
				showMenu=false;
				gameIsStop = 0;
			}
			
			// The Tutorial button closes the menu and starts at step 1.
			if(GUI.Button(LayoutConfigMenuBoxButton3, "Tutorial")){
				showMenu=false;
				tutorialStep=1;
			}
			
			if(GUI.Button(LayoutConfigMenuBoxButton4, "Close")){
				showMenu=false;
			}
		}
		
		
		
		if(tutorialStep!=0){
			string currentTutorialStep = string.Empty;
			switch(tutorialStep){
					
					case 1:currentTutorialStep=strTutorialStep_1;break;
					case 2:currentTutorialStep=strTutorialStep_2;break;
					case 3:currentTutorialStep=strTutorialStep_3;break;
					case 4:currentTutorialStep=strTutorialStep_4;break;
					case 5:currentTutorialStep=strTutorialStep_5;break;
					default:break;
			}
			
			GUI.TextField(LayoutConfigTutorial,currentTutorialStep);
			// Next moves through the five steps; pressing it on step 5 closes the tutorial.
			if(GUI.Button(LayoutConfigTutorialNext, ">>>")){
				tutorialStep++;
				if(tutorialStep==6)
					tutorialStep=0;
			}
		}
		
		
		
		
		
		
		// topForce is passed as the slider's top value and bottomForce as its bottom, so the
		// result stays between 10 and 100.
		vSliderValue = GUI.VerticalSlider (LayoutConfigForceSlider, vSliderValue, topForce, bottomForce);

		
		// Shows shots used over the limit, for example 12/45.
		GUI.Label (LayoutConfigHitCntTip, "" +hitCnt + "/" + hitCntMax);

		
		
		// Shown while a shot is still unresolved.
		if (hitFlag) {
			GUI.TextField (LayoutConfigStringTip, "Waiting...");
		}
		
		if(strShowWhoIsInHole != string.Empty){
			GUI.TextField(LayoutConfigStringTip2, strShowWhoIsInHole);
		}
		
	}
	
	/// <summary>
	/// Draws the mother ball's line from the ball to 5 units further along the camera-to-ball
	/// direction. For example, a camera at (0,0,-10) and a ball at the origin give an end point of
	/// (0,0,5).
	/// </summary>
	public void LineRender(){
		Vector3 lineEnd = Vector3.Normalize (motherBall.transform.position - transform.position);
		lineEnd *= 5;
		lineEnd += motherBall.transform.position;
		
		
		motherBallLine.SetPosition(0, motherBall.transform.position);
		motherBallLine.SetPosition(1, lineEnd);
	}

	
	
	/// <summary>
	/// Each rectangle is a fraction of the current screen size. Integer forms such as Screen.width
	/// * 9 / 20 truncate; for example, a width of 1000 puts the tip at x 450.
	/// </summary>
	public void GUILayoutRegenerate(){
		LayoutConfigForceSlider = new Rect (Screen.width * 90 / 100, Screen.height * 2 / 10, Screen.width * 5 / 10, Screen.height * 5 / 10);
		LayoutConfigStringTip = new Rect (Screen.width * 9 / 20, Screen.height * 9 / 20, Screen.width * 1 / 10, Screen.height * 1 / 10);
		LayoutConfigStringTip2 = new Rect (Screen.width * 9 / 20, Screen.height * 5 / 20, Screen.width * 1 / 10, Screen.height * 1 / 10);
		LayoutConfigMenuBoxAllScreen = new Rect (Screen.width * 1/4 , Screen.height * 3 / 4, Screen.width * 1/2 , Screen.height * 1/4);
		LayoutConfigMenuBoxButton1 = new Rect (Screen.width * 0.265f , Screen.height * 4 / 5, Screen.width * 1/10 , Screen.height * 1/10);
		LayoutConfigMenuBoxButton2 = new Rect (Screen.width * 0.385f , Screen.height * 4 / 5, Screen.width * 1/10 , Screen.height * 1/10);
		LayoutConfigMenuBoxButton3 = new Rect (Screen.width * 0.505f , Screen.height * 4 / 5, Screen.width * 1/10 , Screen.height * 1/10);
		LayoutConfigMenuBoxButton4 = new Rect (Screen.width * 0.625f , Screen.height * 4 / 5, Screen.width * 1/10 , Screen.height * 1/10);
		LayoutConfigHitCntTip = new Rect(Screen.width*7/10,Screen.height*0,Screen.width*1/5 ,Screen.height*1/10);
		
		LayoutConfigMenuBoxTopRight = new Rect(Screen.width*4/5,Screen.height*0,Screen.width*1/5 ,Screen.height*1/10);
		// The Menu button reuses the same rectangle as the top-right box.
		LayoutConfigMenuBoxTopRight_Button1 = new Rect(Screen.width*4/5,Screen.height*0,Screen.width*1/5 ,Screen.height*1/10);
		
		LayoutConfigTutorial = new Rect(Screen.width * 0.265f , Screen.height * 6 / 10
		                               , Screen.width*4/10, Screen.height*4/10);
		LayoutConfigTutorialNext = new Rect(Screen.width * 0.68f , Screen.height * 6 / 10
			                               , Screen.width*1/20, Screen.height*4/10);
	}
	
	
	/// <summary>
	/// Does nothing while the normal track is already marked as set. Otherwise it makes all three
	/// tracks loop and leaves only bg1 playing.
	/// </summary>
	public void initBgSound(){
		if (!bgNormalIsSet) {
			bg1.audio.loop = true;
			bg2.audio.loop = true;
			bg3.audio.loop = true;
		
			bg2.audio.Stop ();
			bg3.audio.Stop ();
			bg1.audio.Play ();
		
			bgWillWinIsSet = false;
			bgWillLostIsSet = false;
			bgNormalIsSet = true;
		}
	}
	
	/// <summary>
	/// Resets round, score and track state, but not ball positions or gameIsStop. Replay pairs it
	/// with initBallPos.
	/// </summary>
	public void initData(){
				
		hitFlag = false;
		isStop  = true;
		
		mBallPosxLast = 0;
		mBallPoszLast = 0;
		hitCnt = 0;
		inHoleCnt = 0;
		gameResult = 0;
		
		bgNormalIsSet = false;
		bgWillWinIsSet = false;
		bgWillLostIsSet = false;
	}
	
	
	/// <summary>
	/// Calls init on all nine balls, restoring their start positions, gravity and hole and orbit
	/// flags.
	/// </summary>
	public void initBallPos(){
		((ball)Ball_1.GetComponent(typeof(ball))).init();	
		((ball)Ball_2.GetComponent(typeof(ball))).init();	
		((ball)Ball_3.GetComponent(typeof(ball))).init();	
		((ball)Ball_4.GetComponent(typeof(ball))).init();	
		((ball)Ball_5.GetComponent(typeof(ball))).init();	
		((ball)Ball_6.GetComponent(typeof(ball))).init();	
		((ball)Ball_7.GetComponent(typeof(ball))).init();	
		((ball)Ball_8.GetComponent(typeof(ball))).init();	
		
		((ball)motherBall.GetComponent(typeof(ball))).init();
	}
	
	


}
