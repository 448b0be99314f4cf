/*
 * Handles balls reaching the hole. When any ball not flagged as the mother ball collides with it,
 * the ball is marked as in the hole and the control component's inHoleCnt goes up. A sound then
 * plays, and the ball's name is shown for five seconds. The line named O_line is drawn each frame
 * from the hole to the last captured ball. LineUnRender hides it twenty seconds after the latest
 * capture.
 */
using UnityEngine;

public class wormHole : MonoBehaviour
{
	
	public GameObject halo;
	
	
	private GameObject sun;
	private GameObject mainCamera;
	private LineRenderer wormHoleLine;
	/// <summary>
	/// Collision of the last captured ball; while it is null, Update draws nothing.
	/// </summary>
	private Collision collisionBall;
	
	
	// Use this for initialization
	void Start ()
	{
		Instantiate (halo, transform.position, transform.rotation);
		sun = GameObject.Find ("O_sun");
		mainCamera = GameObject.Find("Main Camera");
		wormHoleLine = (LineRenderer)GameObject.Find ("O_line").GetComponent ("LineRenderer");
		wormHoleLine.SetVertexCount(2);
		wormHoleLine.SetWidth(3,1);
		wormHoleLine.SetColors(Color.white, new Color(1,1,1,0));
		
		wormHoleLine.enabled = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(collisionBall != null && wormHoleLine.enabled){
			LineRender();
		}
		
	}
	
	// Update is called per physic tick.
	void FixedUpdate ()
	{
	}

	void OnCollisionEnter (Collision collision)
	{
	
		// Any object that collides needs a ball component, because this line reads one. Only balls
		// not flagged as the mother ball count.
		if(!((ball)collision.gameObject.GetComponent(typeof(ball))).isMontherBall){
			collisionBall = collision;
			
			((ball)collision.gameObject.GetComponent(typeof(ball))).isInTheHole = true;
			wormHoleLine.enabled = true;
			((control)mainCamera.GetComponent(typeof(control))).inHoleCnt++;
			audio.volume = 0.3f;
			audio.Play ();
			// Cancelling before invoking restarts the timer, so the line lasts twenty seconds from
			// the latest capture rather than the first.
			CancelInvoke("LineUnRender");
			Invoke("LineUnRender",20);
			ShowWhoIsInHole();
		}
	}
	
	public void ShowWhoIsInHole(){
		((control)mainCamera.GetComponent(typeof(control))).strShowWhoIsInHole = ((ball)collisionBall.gameObject.GetComponent(typeof(ball))).myname + " in order";
		// Restarting this timer the same way keeps each new name on screen for a full five
		// seconds.
		CancelInvoke("NotShowWhoIsInHole");
		Invoke("NotShowWhoIsInHole",5);
	}
	
	public void NotShowWhoIsInHole(){
		((control)mainCamera.GetComponent(typeof(control))).strShowWhoIsInHole = string.Empty;
	}

	
	public void LineRender(){
		wormHoleLine.SetPosition(0, transform.position);
		wormHoleLine.SetPosition(1, collisionBall.gameObject.transform.position);
	}
	
	public void LineUnRender(){
		wormHoleLine.enabled = false;
	}
	
}
