using UnityEngine;

/// <summary>
/// Holds the on-screen joystick's position; control reads x and y from it by name.
/// </summary>
public class BilliardsJoystickEvent : MonoBehaviour
{
	public float x;
	public float y;
	
	// Update is called once per frame
	void Update ()
	{
		x = Input.GetAxis ("Horizontal");
		y = Input.GetAxis ("Vertical");
	}
}
