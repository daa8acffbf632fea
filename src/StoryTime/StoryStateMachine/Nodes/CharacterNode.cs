using StoryTime.Characters;
using UnityEngine;

namespace StoryTime.StoryStateMachine.Nodes
{
	/// <summary>
	/// Representing a state inside of a <seealso cref="Story"/>, who
	/// enters characters into a story.
	/// </summary>
	public class CharacterNode : AbstractTextNode, ICharacterNode
	{
		/// <summary>
		/// Character shown for this node's text; it can be reassigned at runtime.
		/// </summary>
		[SerializeField]
		private CharacterSettings character = null;
		[SerializeField]
		private bool flip = false;
		
		public CharacterSettings Character
		{
			get
			{
				return character;
			}
			set
			{
				character = value;
			}
		}

		public bool Flip { get { return flip; } }

		/// <summary>
		/// Loads the record for the assigned character, or creates one.
		/// </summary>
		public virtual ICharacterRecord GetCharacterRecord()
		{
			return CharacterManager.LoadOrCreate(character);
		}
	}
}
