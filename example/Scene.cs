using UnityEngine;

/// <summary>
/// Builds what the game's scene file would hold: the objects the scripts look up by name, with the
/// scripts on them and their public fields set as the inspector would. The art is blank placeholders.
/// </summary>
public static class Scene
{
	public static void Build ()
	{
		Engine.Clear ();
		GameObject tail = new GameObject ("tail");
		GameObject halo = new GameObject ("halo");
		GameObject bomb = new GameObject ("bomb");
		
		GameObject motherBall = Ball ("Sphere_motherBall", "", new Vector3 (0, 0, 0), tail);
		motherBall.AddComponent<LineRenderer> ();
		((ball)motherBall.GetComponent (typeof(ball))).isMontherBall = true;
		((peng_zhuang_sound)motherBall.GetComponent (typeof(peng_zhuang_sound))).isMotherBall = true;
		
		GameObject camera = new GameObject ("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3 (0, 5, -10);
		camera.transform.LookAt (motherBall.transform);
		camera.AddComponent<Camera> ();
		camera.AddComponent<AudioSource> ();
		// The strength the shoot button gives at the default slider: Earth reaches the wormhole.
		camera.AddComponent<control> ().factVelocity = 3.6f;
		camera.AddComponent<BilliardsJoystickEvent> ();
		
		string[] names = { "earth", "jupiter", "mars", "mercury", "neptune", "saturn", "uranus", "ven" };
		string[] mynames = { "Earth", "Jupiter", "Mars", "Mercury", "Neptune", "Saturn", "Uranus", "Venus" };
		for (int i = 0; i < names.Length; i++) {
			// Earth straight ahead of the cue ball; the rest in two rows beside its path.
			Vector3 position = i == 0 ? new Vector3 (0, 0, 50) : new Vector3 (i % 2 == 0 ? 10 : -10, 0, 20 * ((i + 1) / 2));
			GameObject planet = Ball ("Sphere_" + names [i], mynames [i], position, tail);
			((ball)planet.GetComponent (typeof(ball))).initDistanceX = 10 + 3 * i;
			planet.AddComponent<bombScript> ().bomb = bomb;
		}
		
		GameObject hole = new GameObject ("O_wormHole");
		hole.transform.position = new Vector3 (0, 0, 96);
		hole.AddComponent<SphereCollider> ().radius = 1.5f;
		hole.AddComponent<AudioSource> ();
		hole.AddComponent<wormHole> ().halo = halo;
		
		new GameObject ("O_sun").transform.position = new Vector3 (0, 0, 300);
		new GameObject ("O_line").AddComponent<LineRenderer> ();
		for (int i = 1; i <= 3; i++) {
			new GameObject ("O_sound_bg" + i).AddComponent<AudioSource> ();
		}
		
		GameObject sky = new GameObject ("O_sky");
		Logic logic = sky.AddComponent<Logic> ();
		logic.skyNameGuiText = sky.AddComponent<GUIText> ();
		logic.skies = new Material[] { new Material { name = "Sky_nebula" }, new Material { name = "Sky_stars" }, new Material { name = "Sky_galaxy" } };
		
		new GameObject ("O_bord_left").AddComponent<bord> ().type = 1;
		new GameObject ("O_bord_right").AddComponent<bord> ().type = 2;
	}
	
	static GameObject Ball (string name, string myname, Vector3 position, GameObject tail)
	{
		GameObject o = new GameObject (name);
		o.transform.position = position;
		o.AddComponent<Rigidbody> ();
		o.AddComponent<SphereCollider> ();
		o.AddComponent<AudioSource> ();
		ball script = o.AddComponent<ball> ();
		script.myname = myname;
		script.tail = tail;
		o.AddComponent<peng_zhuang_sound> ();
		return o;
	}
}
