// Stands in for Standard Assets' CrossPlatformInputManager: virtual axes and buttons, set by the on-screen controls (here the start or a test).
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static Dictionary<string, int> downFrame = new Dictionary<string, int>(), upFrame = new Dictionary<string, int>();

		public static float GetAxis(string name) { float v; axes.TryGetValue(name, out v); return v; }
		public static void SetAxis(string name, float value) { axes[name] = value; }

		public static void SetButtonDown(string name) { downFrame[name] = Time.frameCount; }
		public static void SetButtonUp(string name) { upFrame[name] = Time.frameCount; }
		public static bool GetButtonDown(string name) { return NextFrame(downFrame, name); }
		public static bool GetButtonUp(string name) { return NextFrame(upFrame, name); }

		// True only during the frame after the one in which the button was set
		static bool NextFrame(Dictionary<string, int> frames, string name)
		{
			int f;
			return frames.TryGetValue(name, out f) && Time.frameCount == f + 1;
		}
	}
}
