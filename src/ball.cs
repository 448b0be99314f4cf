/*
 * Runs one ball's physics each physics tick. A ball flagged as in the hole turns off gravity and
 * orbits the object named O_sun. Any other ball is put back at (0, 2, 0) after falling below y =
 * -50, is optionally spun, and is brought to rest once its speed drops to 1 or less. lastPosition
 * records where a free ball was at the end of each tick, so IsStop can compare it with the current
 * position. init puts the ball back where it started and clears the hole and orbit flags.
 */
using UnityEngine;

public class ball : MonoBehaviour
{
	public string myname = "";
	public int speed = 200;
	public bool isRotate = false;
	public bool isAdjustVelocity = true;
	public bool isShowDebugLog = false;
	public bool isMontherBall = false;
	public bool isInTheHole = false;
	public bool isRevoluting = false;
	
	public int initDistanceX = 10;
	
	private GameObject sun;	
	private Vector3 originalPosition;
	private Vector3 lastPosition;
	
	private float FactorSpeed = 0.5f;
	
	public GameObject tail;
	
	
	
	// Use this for initialization
	void Start ()
	{
	
		
		rigidbody.angularDrag=0.5f;
		rigidbody.mass=1;
		rigidbody.drag=0.05f;
		
		lastPosition = transform.position;
		originalPosition = transform.position;
		sun = GameObject.Find ("O_sun");		
		Instantiate (tail, transform.position, transform.rotation);
		
	}
	
	// Update is called once per frame
	void Update ()
	{		
	}
	
	
	
	// Update is called per physic tick.
	void FixedUpdate ()
	{
		if(isInTheHole){
			revolute();
		}else{
			if(transform.position.y < -50){
				transform.position = new Vector3(0,2,0);
				rigidbody.velocity = new Vector3 (0, 0, 0);
			}
			if (isRotate) {
				transform.Rotate (0, -25 * Time.deltaTime, 0, Space.Self);
			}
			
			if (isAdjustVelocity) {
				// Speeds of 1 or less are zeroed so slow rollers settle and IsStop can turn true.
				// For example, a magnitude of 0.8 becomes 0, while 1.5 is kept.
				if (rigidbody.velocity.magnitude > 1) {
				} else if (rigidbody.velocity.magnitude > 0) {
					rigidbody.velocity = new Vector3 (0, 0, 0);
				}
			}
		
		
			if (isShowDebugLog) {
			}
		
			lastPosition = transform.position;
			
		}
	}
	
	public bool IsStop(){
		// Compares the current position with the one saved at the end of the last free
		// FixedUpdate. A ball in the hole no longer refreshes lastPosition.
		if (this.lastPosition == this.transform.position) {
			return true; }
		else {
			return false; }
	}	
	
	public void revolute(){
		// On the first orbiting tick only, the ball drops gravity and velocity and is placed
		// initDistanceX units along x from the sun. Later ticks only rotate it.
		if(!isRevoluting){
			rigidbody.useGravity = false;
			rigidbody.velocity = new Vector3 (0, 0, 0);
			transform.position = sun.transform.position+new Vector3(initDistanceX, 0, 0);
			isRevoluting = true;
		}
		
		// The ball turns Time.deltaTime * speed * 0.5 degrees per tick, negated. For example, 0.02
		// * 200 * 0.5 gives 2 degrees.
		transform.RotateAround(sun.transform.position,sun.transform.forward,-Time.deltaTime * speed * FactorSpeed);
	}
	
	public void init(){
		rigidbody.velocity = new Vector3 (0, 0, 0);
		transform.position = originalPosition; 
		isRotate = false;
		isInTheHole = false;
		isRevoluting =false;
		rigidbody.useGravity = true;
	}

}
