// Stand-in of the Unity engine (not the engine): input as the host or a test sets it (a press is a touch too); nothing is read from a device.
namespace UnityEngine
{
	using System.Collections.Generic;

	public sealed class Input
	{
		private static readonly Dictionary<KeyCode, int> KeysReleased = new Dictionary<KeyCode, int>();
		private static readonly Dictionary<string, int> ButtonsReleased = new Dictionary<string, int>();

		/// <summary>The finger of the last press (the phone's screen is touched as the host and the tests press).</summary>
		private static Touch finger;
		private static bool fingerDown;
		private static int fingerLiftedFrame = -1;

		/// <summary>One while a press lasts and during the frame after it, when its finger is seen lifted; else none.</summary>
		public static int touchCount { get { return Input.fingerDown || Input.fingerLiftedFrame == Time.frameCount ? 1 : 0; } }

		public static Touch GetTouch(int index) { return Input.finger; }

		/// <summary>The left button is down while a finger touches, as Unity simulates the mouse with touches.</summary>
		public static bool GetMouseButton(int button) { return button == 0 && Input.touchCount > 0; }

		/// <summary>True during the frame after the host or a test released the key.</summary>
		public static bool GetKeyUp(KeyCode key) { return Input.KeysReleased.TryGetValue(key, out int frame) && frame == Time.frameCount; }

		/// <summary>True during the frame after the host or a test released the virtual button ("Cancel", ...).</summary>
		public static bool GetButtonUp(string buttonName) { return Input.ButtonsReleased.TryGetValue(buttonName, out int frame) && frame == Time.frameCount; }

		/// <summary>Releases a key: GetKeyUp sees it during the next frame.</summary>
		public static void ReleaseKey(KeyCode key) { Input.KeysReleased[key] = Time.frameCount + 1; }

		/// <summary>Releases a virtual button: GetButtonUp sees it during the next frame.</summary>
		public static void ReleaseButton(string buttonName) { Input.ButtonsReleased[buttonName] = Time.frameCount + 1; }

		/// <summary>Puts a finger down at the position (Began), or lifts it (Ended): the next frame still sees it, lifted.</summary>
		internal static void Touch(Vector2 position, bool down)
		{
			Input.finger = new Touch { position = position, phase = down ? default(TouchPhase) : TouchPhase.Ended };
			Input.fingerDown = down;
			Input.fingerLiftedFrame = Time.frameCount + 1;
		}
	}
}
