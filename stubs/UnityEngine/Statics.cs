// A stand-in for Unity's engine: input, screen, time, settings and the immediate-mode GUI, fed by Engine.
namespace UnityEngine
{
	public static class Input
	{
		public static bool GetButtonDown (string buttonName)
		{
			return Engine.pressed.Contains (buttonName);
		}

		public static bool GetKeyDown (string name)
		{
			return Engine.pressed.Contains (name);
		}

		public static float GetAxis (string axisName)
		{
			float value;
			Engine.axes.TryGetValue (axisName, out value);
			return value;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Unlike Unity, which reports the window's real size, the screen here is always 1024 by
		/// 768.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
		public static bool showCursor = true;
		public static bool lockCursor;
	}

	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// Fixed at 0.02, where Unity's frame time varies from frame to frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public static class Application
	{
		public static void Quit ()
		{
			Engine.QuitAsked = true;
		}
	}

	/// <summary>Draws nothing: each control adds a line to Engine.Drawn and answers the host's click or slider.</summary>
	public static class GUI
	{
		public static GUISkin skin;

		public static bool Button (Rect position, string text)
		{
			Engine.Drawn.Add ("[" + text + "]");
			return text == Engine.click;
		}

		public static void Label (Rect position, string text)
		{
			Engine.Drawn.Add (text);
		}

		public static string TextField (Rect position, string text)
		{
			Engine.Drawn.Add ("|" + text + "|");
			return text;
		}

		public static float VerticalSlider (Rect position, float value, float topValue, float bottomValue)
		{
			if (Engine.slider.HasValue) {
				value = System.Math.Clamp (Engine.slider.Value, System.Math.Min (topValue, bottomValue), System.Math.Max (topValue, bottomValue));
			}
			Engine.Drawn.Add ("slider " + value);
			return value;
		}
	}
}
