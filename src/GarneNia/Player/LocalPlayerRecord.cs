namespace GarneNia.Player
{
	using System.Runtime.Serialization;
	using StoryTime.Characters;
	using UnityEngine;

	/// <summary>
	/// This type adds no fields; it is the concrete record that LoadRecord creates by default.
	/// </summary>
	[DataContract]
	[System.Serializable]
	/// <summary>
	/// Holds information about the player record.
	/// </summary>
	public class LocalPlayerRecord : AbstractPlayerRecord
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="LocalPlayerRecord"/> class.
        /// </summary>
        /// <param name="playerName">Name of the player.</param>
        /// <param name="initialCharacter">The initial character.</param>
        public LocalPlayerRecord(string playerName, CharacterSettings initialCharacter) : base(playerName, initialCharacter)
		{
		}
	}
}
