/*
 * At start, moves this object to the main camera's bottom-left (type 1) or bottom-right (type 2)
 * corner, 8 units deep.
 */
using UnityEngine;

public class bord : MonoBehaviour
{
	public int type;
	private Camera cam;
	
	// Use this for initialization
	void Start ()
	{
		cam = GameObject.FindGameObjectWithTag ("MainCamera").camera;
		if (type == 1) {
			transform.position = cam.ScreenToWorldPoint (new Vector3 (0, 0, 8));
		} else if (type == 2) {
			transform.position = cam.ScreenToWorldPoint (new Vector3 (Screen.width, 0, 8));
		}
	}
}
