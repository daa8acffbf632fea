// Stand-in of the Unity engine (not the engine): an animator that remembers the state it plays and the triggers set; nothing moves.
namespace UnityEngine
{
	using System.Collections.Generic;

	public class Animator : Behaviour
	{
		private readonly HashSet<string> triggers = new HashSet<string>();
		private AnimatorStateInfo state;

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

		public void Play(string stateName) { this.state = new AnimatorStateInfo(Animator.StringToHash(stateName)); }

		public void SetTrigger(string name) { this.triggers.Add(name); }

		/// <summary>The state machine behaviours of the controller's states: the stand-in has no controller, so there are none.</summary>
		public T[] GetBehaviours<T>() where T : StateMachineBehaviour { return new T[0]; }
	}
}
