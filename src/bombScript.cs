/*
 * Each collision spawns a bomb copy here, destroyed two seconds later.
 */
using UnityEngine;

public class bombScript : MonoBehaviour
{
	public GameObject bomb;
	
	void OnCollisionEnter ()
	{
		GameObject explosion= (GameObject)Instantiate(bomb, transform.position, transform.rotation);
		Destroy(explosion,2);
	}
		
}
