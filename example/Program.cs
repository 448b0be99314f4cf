/*
 * Runs the game as a text console. It builds the scene, runs one frame and prints the status, then
 * turns each typed line into one input and prints again. Arrow and fire commands reach the
 * camera's scripts at once through SendMessage. Joystick, slider, click and key inputs are queued
 * on Engine and act in the frame run after the switch.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start of the game: builds the scene, runs its frames and reads the player's typed commands, one a
/// line, printing what the screen would show after each. Quit in the menu, or the end of input, ends it.
/// </summary>
public static class Program
{
	const string Help = "commands: fire | near | far | release | joy X Y | slider V | click TEXT | key NAME | wait S | objects";
	
	public static void Main ()
	{
		Scene.Build ();
		Console.WriteLine (Help);
		Engine.Frame ();
		PrintStatus ();
		GameObject camera = GameObject.Find ("Main Camera");
		string line;
		// QuitAsked is tested before reading, so no further line is read once a Quit button has
		// set it; a null from ReadLine means input has ended.
		while (!Engine.QuitAsked && (line = Console.ReadLine ()) != null) {
			// Splits into at most two parts, the command word and everything after it, so "click
			// Tutorial" gives ["click", "Tutorial"] and button text may keep its spaces.
			string[] words = line.Trim ().Split (' ', 2, StringSplitOptions.RemoveEmptyEntries);
			string rest = words.Length > 1 ? words [1] : "";
			switch (words.Length > 0 ? words [0] : "") {
			case "fire": camera.SendMessage ("Fire"); break;
			case "near": camera.SendMessage ("btnArrowDown_Down"); break;
			case "far": camera.SendMessage ("btnArrowUp_Down"); break;
			// Both up messages are sent, so one command releases whichever arrow is held.
			case "release": camera.SendMessage ("btnArrowUp_Up"); camera.SendMessage ("btnArrowDown_Up"); break;
			case "joy":
				string[] xy = rest.Split (' ', StringSplitOptions.RemoveEmptyEntries);
				Engine.Hold ("Horizontal", Number (xy [0]));
				Engine.Hold ("Vertical", Number (xy [1]));
				break;
			case "slider": Engine.Slide (Number (rest)); break;
			case "click": Engine.Click (rest); break;
			case "key": Engine.Press (rest); break;
			// Engine.Run steps its own frames, for example 50 for "wait 1", and then prints;
			// continue skips the single frame and status below.
			case "wait": Engine.Run (Number (rest)); PrintStatus (); continue;
			case "objects": PrintObjects (); break;
			// An empty or unknown line prints the help and runs no frame.
			default: Console.WriteLine (Help); continue;
			}
			Engine.Frame ();
			PrintStatus ();
		}
	}
	
	static float Number (string text)
	{
		// Invariant culture, so "0.5" reads the same on any machine locale.
		return float.Parse (text, CultureInfo.InvariantCulture);
	}
	
	static void PrintStatus ()
	{
		control game = (control)GameObject.Find ("Main Camera").GetComponent (typeof(control));
		string music = "none";
		// If several tracks play, the highest-numbered one is shown, since later matches overwrite
		// earlier ones.
		for (int i = 1; i <= 3; i++) {
			if (GameObject.Find ("O_sound_bg" + i).audio.isPlaying) {
				music = "O_sound_bg" + i;
			}
		}
		Console.WriteLine (string.Format (CultureInfo.InvariantCulture, "time {0:0.00} | shots {1}/45 | potted {2} | music {3} | sky {4} | cursor {5}, {6}",
			Time.time, game.hitCnt, game.inHoleCnt, music, RenderSettings.skybox.name,
			Screen.lockCursor ? "locked" : "free", Screen.showCursor ? "shown" : "hidden"));
		Console.WriteLine ("gui: " + string.Join ("  ", Engine.Drawn));
		Console.WriteLine ("cue ball " + GameObject.Find ("Sphere_motherBall").transform.position + " | camera " + game.transform.position);
	}
	
	static void PrintObjects ()
	{
		foreach (GameObject o in Engine.Objects) {
			LineRenderer line = (LineRenderer)o.GetComponent (typeof(LineRenderer));
			string drawn = line != null && line.enabled ? " line " + line.GetPosition (0) + " to " + line.GetPosition (1) : "";
			Console.WriteLine ("  " + o.name + " " + o.transform.position + drawn);
		}
	}
}
