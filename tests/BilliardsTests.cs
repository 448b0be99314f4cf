/*
 * xUnit tests that drive the game through the stub engine. They step frames, feed in buttons,
 * keys, axes and clicks, and check positions, counters, sounds and the GUI lines in Engine.Drawn.
 * The engine's state is static, so every test class derives from SceneTest, whose constructor
 * rebuilds the scene. Tests that compare two runs call Scene.Build again between them. Times are
 * frame counts: Engine.Run(s) runs s / 0.02 frames, so Run(1) is 50 frames.
 */
using System;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts on the scene that the start builds, after its first frame.</summary>
public abstract class SceneTest
{
	protected SceneTest ()
	{
		// xUnit makes a new instance for each test, so each test starts from a freshly cleared and
		// rebuilt scene. The frame after it runs every script's Start.
		Scene.Build ();
		Engine.Frame ();
	}
	
	protected static GameObject Find (string name)
	{
		return GameObject.Find (name);
	}
	
	protected static control Game { get { return (control)Find ("Main Camera").GetComponent (typeof(control)); } }
	protected static Transform Camera { get { return Find ("Main Camera").transform; } }
	protected static Vector3 CueBall { get { return Find ("Sphere_motherBall").transform.position; } }
	
	/// <summary>Puts the object on the other one's spot for the next frame, so the two touch.</summary>
	protected static void Knock (string name, string into)
	{
		// A 0.2-unit offset is well inside the touching distance: 0.5 + 0.5 for two balls and 0.5
		// + 1.5 against the wormhole. Contact is reported only if the pair was not already
		// touching in the previous frame.
		Find (name).transform.position = Find (into).transform.position + new Vector3 (0.2f, 0, 0);
		Engine.Frame ();
	}
	
	protected static void Fire ()
	{
		Find ("Main Camera").SendMessage ("Fire");
		Engine.Frame ();
	}
	
	protected static void Click (string text)
	{
		Engine.Click (text);
		Engine.Frame ();
	}
	
	protected static bool Playing (string name)
	{
		return Find (name).audio.isPlaying;
	}
	
	protected static bool CameraFacesTheCueBall ()
	{
		// Passes when the camera's forward points within 0.1 degrees of the cue ball.
		return Vector3.Angle (Camera.forward, CueBall - Camera.position) < 0.1f;
	}
	
	protected static float Dot (Vector3 a, Vector3 b)
	{
		return a.x * b.x + a.y * b.y + a.z * b.z;
	}
}

public class SkyTests : SceneTest
{
	[Fact]
	public void FireAndJumpCycleTheSkiesAndEscapeFreesTheCursor ()
	{
		Assert.Equal ("Sky_nebula", RenderSettings.skybox.name);
		Assert.Equal ("Sky_nebula", ((GUIText)Find ("O_sky").GetComponent (typeof(GUIText))).text);
		Assert.True (Screen.lockCursor);
		Assert.False (Screen.showCursor);
		// The three presses still leave the nebula sky; only the fourth press, a second Jump,
		// brings "Sky_stars".
		foreach (string button in new[] { "Fire1", "Jump", "Jump" }) {
			Engine.Press (button);
			Engine.Frame ();
		}
		Assert.Equal ("Sky_nebula", RenderSettings.skybox.name);
		Engine.Press ("Jump");
		Engine.Frame ();
		Assert.Equal ("Sky_stars", ((GUIText)Find ("O_sky").GetComponent (typeof(GUIText))).text);
		Engine.Press ("escape");
		Engine.Frame ();
		Assert.False (Screen.lockCursor);
		Assert.True (Screen.showCursor);
	}
}

public class CameraTests : SceneTest
{
	static float Yaw ()
	{
		Vector3 offset = Camera.position - CueBall;
		// Heading of the camera around the cue ball, measured from +z. The start offset (0, 5,
		// -10) gives atan2(0, -10) = 180.
		return MathF.Atan2 (offset.x, offset.z) * 180 / MathF.PI;
	}
	
	static float TiltFromUp ()
	{
		// At the start this is acos(5 / √125) ≈ 63.4 degrees.
		return Vector3.Angle (Camera.position - CueBall, Vector3.up);
	}
	
	[Fact]
	public void JoystickTurnsTheCameraRoundTheCueBallFacingIt ()
	{
		float distance = (Camera.position - CueBall).magnitude;
		Engine.Hold ("Horizontal", 1);
		Engine.Run (1);
		// From the starting 180, the range means about 50 degrees turned in 50 frames at full
		// stick.
		Assert.InRange (Yaw (), 125, 135);
		Assert.Equal (distance, (Camera.position - CueBall).magnitude, 1);
		Assert.True (CameraFacesTheCueBall ());
	}
	
	[Fact]
	public void JoystickTurnsAtFullSpeedOnlyPastNineTenths ()
	{
		Engine.Hold ("Horizontal", 0.95f);
		Engine.Run (1);
		float fast = 180 - Yaw ();
		// Engine.Clear inside Build also drops the held axis, so it is held again below; the new
		// scene's Start runs in the first frame of Run.
		Scene.Build ();
		Engine.Hold ("Horizontal", 0.85f);
		Engine.Run (1);
		float slow = 180 - Yaw ();
		// A value of 0.85 is expected to turn at 0.2 of its value, while 0.95 turns at full value:
		// 0.85 × 0.2 / 0.95 ≈ 0.179, compared to two decimals.
		Assert.Equal (0.85f * 0.2f / 0.95f, slow / fast, 2);
	}
	
	[Fact]
	public void TiltStopsAtThirtyAndEightyDegreesFromStraightUp ()
	{
		Engine.Hold ("Vertical", 1);
		// 250 frames, long enough to reach the limit.
		Engine.Run (5);
		Assert.InRange (TiltFromUp (), 29, 30.5f);
		Engine.Hold ("Vertical", -1);
		Engine.Run (10);
		Assert.InRange (TiltFromUp (), 79.5f, 81);
	}
	
	[Fact]
	public void ArrowButtonsZoomBetweenFiveAndFortyUnits ()
	{
		Find ("Main Camera").SendMessage ("btnArrowDown_Down");
		Engine.Run (5);
		Assert.InRange ((Camera.position - CueBall).magnitude, 4.5f, 5);
		Find ("Main Camera").SendMessage ("btnArrowUp_Down");
		Engine.Run (5);
		Assert.InRange ((Camera.position - CueBall).magnitude, 40, 40.5f);
		Find ("Main Camera").SendMessage ("btnArrowUp_Up");
		// After release, a further second must leave the position exactly unchanged.
		Vector3 stopped = Camera.position;
		Engine.Run (1);
		Assert.Equal (stopped, Camera.position);
	}
	
	[Fact]
	public void CornerMarkersSitAtTheBottomCornersEightUnitsAhead ()
	{
		// Uses the stub camera's 30-degree half-height: 8 × tan 30° ≈ 4.619, × 1024 / 768 ≈ 6.158
		// units either side of the view centre.
		float halfWidth = 8 * MathF.Tan (MathF.PI / 6) * 1024 / 768;
		foreach (var (name, side) in new[] { ("O_bord_left", -1), ("O_bord_right", 1) }) {
			Vector3 offset = Find (name).transform.position - Camera.position;
			Assert.Equal (8, Dot (offset, Camera.forward), 3);
			Assert.Equal (side * halfWidth, Dot (offset, Camera.right), 3);
			Assert.True (Find (name).transform.position.y < (Camera.position + Camera.forward * 8).y);
		}
	}
	
	[Fact]
	public void AimLineStartsOnTheCueBall ()
	{
		Game.LineRender ();
		Assert.Equal (CueBall, ((LineRenderer)Find ("Sphere_motherBall").GetComponent ("LineRenderer")).GetPosition (0));
	}
}

public class ShotTests : SceneTest
{
	[Fact]
	public void ShotRollsAlongTheViewAndTheNextWaitsForEveryBallToStop ()
	{
		Fire ();
		Vector3 velocity = Find ("Sphere_motherBall").rigidbody.velocity;
		Assert.True (velocity.z > 0 && velocity.x == 0 && velocity.y == 0);
		Assert.Contains ("1/45", Engine.Drawn);
		// The shot count and the waiting field come from the frame that Fire runs.
		Assert.Contains ("|Waiting...|", Engine.Drawn);
		Fire ();
		Assert.Equal (1, Game.hitCnt);
		// A second Fire while waiting adds no shot, and the cue ball only loses one frame's drag.
		// The factor 1 − 0.05 × 0.02 = 0.999 assumes a drag of 0.05.
		Assert.Equal (velocity * (1 - 0.05f * 0.02f), Find ("Sphere_motherBall").rigidbody.velocity);
		// 1500 frames, enough for the shot to pot a ball and for every ball to stop.
		Engine.Run (30);
		Assert.Equal (1, Game.inHoleCnt);
		Assert.DoesNotContain ("|Waiting...|", Engine.Drawn);
		Assert.Equal (5, Camera.position.y);
		Assert.True (CameraFacesTheCueBall ());
		Fire ();
		Assert.Equal (2, Game.hitCnt);
	}
	
	[Fact]
	public void CameraSoundPlaysThroughBetweenShots ()
	{
		Engine.Run (1);
		// audio.time grows by 0.02 only in frames where the source plays, so over 0.9 s after 50
		// frames means it played almost throughout.
		Assert.True (Find ("Main Camera").audio.time > 0.9f);
	}
	
	[Fact]
	public void TurnGoesOnWhileAPlanetStillRolls ()
	{
		Fire ();
		Engine.Run (10);
		// The cue ball is exactly still, yet the waiting field remains.
		Assert.Equal (0, Find ("Sphere_motherBall").rigidbody.velocity.magnitude);
		Assert.Contains ("|Waiting...|", Engine.Drawn);
	}
	
	[Fact]
	public void HigherStrengthGivesAFasterShot ()
	{
		// The slider value is applied in this frame's event pass, which VerticalSlider clamps to
		// its range, before the shot is fired.
		Engine.Slide (100);
		Engine.Frame ();
		Fire ();
		float strong = Find ("Sphere_motherBall").rigidbody.velocity.magnitude;
		Scene.Build ();
		Engine.Slide (50);
		Engine.Frame ();
		Fire ();
		Assert.True (Find ("Sphere_motherBall").rigidbody.velocity.magnitude < strong);
	}
}

public class BallTests : SceneTest
{
	[Fact]
	public void KnockSoundPlaysAtMostOnceInTwoSecondsAndTheCueBallMovesTheCamera ()
	{
		// 105 frames, so the knock comes after the first two seconds.
		Engine.Run (2.1f);
		Knock ("Sphere_jupiter", "Sphere_mars");
		Assert.True (Playing ("Sphere_mars"));
		// Stopped by hand, so a second knock would show as a new play.
		Find ("Sphere_mars").audio.Stop ();
		// Moving Jupiter to Venus ends its contact with Mars. The next knock into Mars is
		// therefore a new collision, and the sound stays off only because of the two-second limit.
		Knock ("Sphere_jupiter", "Sphere_ven");
		Knock ("Sphere_jupiter", "Sphere_mars");
		Assert.False (Playing ("Sphere_mars"));
		Assert.Equal (new Vector3 (0, 5, -10), Camera.position);
		Knock ("Sphere_motherBall", "Sphere_mars");
		Assert.Equal (new Vector3 (0, 30, 30), Camera.position);
	}
	
	[Fact]
	public void CollisionAddsAnExplosionGoneTwoSecondsLater ()
	{
		Knock ("Sphere_jupiter", "Sphere_mars");
		// Both touching planets receive OnCollisionEnter, and each has a bombScript, so two copies
		// appear.
		Assert.Equal (2, Count ("bomb(Clone)"));
		Engine.Run (1.9f);
		Assert.Equal (2, Count ("bomb(Clone)"));
		Engine.Run (0.1f);
		// The copies are removed once their due time is within 0.001 s of Time.time. This margin
		// absorbs float drift in frames × 0.02 at the 2.0 s mark.
		Assert.Equal (0, Count ("bomb(Clone)"));
	}
	
	static int Count (string name)
	{
		int count = 0;
		foreach (GameObject o in Engine.Objects) {
			count += o.name == name ? 1 : 0;
		}
		return count;
	}
	
	[Fact]
	public void PlanetInTheWormholeCountsOrbitsTheSunAndIsNamed ()
	{
		Knock ("Sphere_mars", "O_wormHole");
		Assert.Equal (1, Game.inHoleCnt);
		Assert.True (Playing ("O_wormHole"));
		Assert.Contains ("|Mars in order|", Engine.Drawn);
		Engine.Frame ();
		Vector3 sun = Find ("O_sun").transform.position;
		Vector3 placed = Find ("Sphere_mars").transform.position;
		// Mars is planet index 2, so its distance is 10 + 3 × 2 = 16.
		Assert.Equal (10 + 3 * 2, (placed - sun).magnitude, 3);
		Engine.Run (1);
		Assert.NotEqual (placed, Find ("Sphere_mars").transform.position);
		Assert.Equal (10 + 3 * 2, (Find ("Sphere_mars").transform.position - sun).magnitude, 3);
		LineRenderer line = (LineRenderer)Find ("O_line").GetComponent ("LineRenderer");
		// The line's end point follows the orbiting planet.
		Assert.Equal (Find ("Sphere_mars").transform.position, line.GetPosition (1));
		Engine.Run (4);
		Assert.DoesNotContain ("|Mars in order|", Engine.Drawn);
		Assert.True (line.enabled);
		Engine.Run (15);
		Assert.False (line.enabled);
	}
	
	[Fact]
	public void CueBallInTheWormholeIsNotCounted ()
	{
		Knock ("Sphere_motherBall", "O_wormHole");
		Assert.Equal (0, Game.inHoleCnt);
	}
	
	[Fact]
	public void FallenBallComesBackAndSlowBallStops ()
	{
		Find ("Sphere_mars").transform.position = new Vector3 (5, -51, 5);
		Find ("Sphere_jupiter").rigidbody.velocity = new Vector3 (1, 0, 0);
		// Speeds of 1 and 1.1 bracket the threshold: the first must stop in one frame, the second
		// keeps moving.
		Find ("Sphere_ven").rigidbody.velocity = new Vector3 (1.1f, 0, 0);
		Engine.Frame ();
		Assert.Equal (new Vector3 (0, 2, 0), Find ("Sphere_mars").transform.position);
		Assert.Equal (0, Find ("Sphere_jupiter").rigidbody.velocity.magnitude);
		Assert.True (Find ("Sphere_ven").rigidbody.velocity.magnitude > 1);
	}
}

public class GameTests : SceneTest
{
	[Fact]
	public void EightPottedWinsResettingTheCountsAndOpeningTheMenu ()
	{
		foreach (string planet in new[] { "earth", "jupiter", "mars", "mercury", "neptune", "saturn", "uranus", "ven" }) {
			Assert.False (Game.showMenu);
			Knock ("Sphere_" + planet, "O_wormHole");
		}
		// The menu is expected one frame after the eighth ball is potted.
		Engine.Frame ();
		Assert.True (Game.showMenu);
		Assert.Equal (0, Game.inHoleCnt);
	}
	
	[Fact]
	public void FortyFifthShotLosesOnceItSettles ()
	{
		// The next Fire is the 45th shot.
		Game.hitCnt = 44;
		Fire ();
		Engine.Frame ();
		Assert.False (Game.showMenu);
		// Zeroing the cue ball's speed lets the shot settle, and the loss follows within 1.1 s.
		Find ("Sphere_motherBall").rigidbody.velocity = new Vector3 (0, 0, 0);
		Engine.Run (1.1f);
		Assert.True (Game.showMenu);
		Assert.Equal (0, Game.hitCnt);
	}
	
	[Fact]
	public void MusicFollowsTheGame ()
	{
		Assert.True (Playing ("O_sound_bg1"));
		// Six potted balls switch to the second track; 40 shots switch to the third.
		Game.inHoleCnt = 6;
		Engine.Frame ();
		Assert.True (Playing ("O_sound_bg2") && !Playing ("O_sound_bg1"));
		Game.hitCnt = 40;
		Engine.Frame ();
		Assert.True (Playing ("O_sound_bg3") && !Playing ("O_sound_bg2"));
	}
	
	[Fact]
	public void MenuButtons ()
	{
		Click ("Menu");
		Assert.Contains ("[Replay]", Engine.Drawn);
		Click ("Menu");
		Assert.DoesNotContain ("[Replay]", Engine.Drawn);
		Click ("Menu");
		Click ("Close");
		Assert.DoesNotContain ("[Replay]", Engine.Drawn);
		Click ("Menu");
		Click ("Tutorial");
		for (int step = 1; step <= 5; step++) {
			// Each of the five tutorial pages draws a text field starting with its step number,
			// for example "|3.".
			Assert.Contains (Engine.Drawn, line => line.StartsWith ("|" + step + "."));
			Click (">>>");
		}
		// After the fifth ">>>", no text field is drawn at all.
		Assert.DoesNotContain (Engine.Drawn, line => line.StartsWith ("|"));
		Click ("Menu");
		Click ("Quit");
		Assert.True (Engine.QuitAsked);
	}
	
	[Fact]
	public void ReplayPutsEveryBallBackAndClearsTheCounts ()
	{
		Fire ();
		Engine.Run (30);
		Knock ("Sphere_mars", "O_wormHole");
		Click ("Menu");
		Click ("Replay");
		Engine.Frame ();
		Assert.Equal (0, Game.hitCnt);
		Assert.Equal (0, Game.inHoleCnt);
		Assert.Equal (new Vector3 (0, 0, 0), CueBall);
		Assert.Equal (new Vector3 (0, 0, 50), Find ("Sphere_earth").transform.position);
		// Mars is index 2 in Scene.Build: x = 10 because 2 is even, and z = 20 × ((2 + 1) / 2) =
		// 20 × 1 = 20 in integer division.
		Assert.Equal (new Vector3 (10, 0, 20), Find ("Sphere_mars").transform.position);
		Assert.Contains ("0/45", Engine.Drawn);
	}
}
