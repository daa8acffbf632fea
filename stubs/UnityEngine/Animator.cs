// Stand-in of the Unity engine (not the engine): an animator; nothing moves, and the states played and triggers set are not kept (nothing reads them).
namespace UnityEngine
{
	public class Animator : Behaviour
	{
		/// <summary>The hash Unity gives a state or parameter name (the CRC-32 of its UTF-8 bytes).</summary>
		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name ?? string.Empty))
			{
				crc ^= b;
				for (int i = 0; i < 8; i++)
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			return (int)~crc;
		}

		public void Play(string stateName) { }

		public void SetTrigger(string name) { }

		/// <summary>The state machine behaviours of the controller's states: the stand-in has no controller, so there are none.</summary>
		public T[] GetBehaviours<T>() where T : StateMachineBehaviour { return new T[0]; }
	}
}
