/*
 * Lazily loads a settings asset named GameSettings from Resources that holds the female and male
 * player characters and an IP name.
 */
using elbeRo.Singleton;
using UnityEngine;
using StoryTime.Characters;
using UnityEngine.Serialization;
 
namespace GarneNia.Platform
{
	public class GameSettings : ScriptableObject {
		private static GameSettings instance;

		[SerializeField]
		[FormerlySerializedAs("playerCharacter")]
		private CharacterSettings playerFemaleCharacter;
		[SerializeField]
		private CharacterSettings playerMaleCharacter;
		[SerializeField]
		private string ipName;

		public static GameSettings Instance {
			get {
				// Unity's null check also treats a destroyed asset as missing. With no asset at
				// all, a hidden in-memory instance is used, with null fields.
				if (!instance) {
					instance = Resources.Load ("GameSettings") as GameSettings;
					if (!instance)
					{
						instance = ScriptableObject.CreateInstance<GameSettings>();
						instance.hideFlags = HideFlags.HideAndDontSave;
					}
				}
				return instance;
			}
		}

		public CharacterSettings PlayerFemaleCharacter { get { return playerFemaleCharacter; } }
		public CharacterSettings PlayerMaleCharacter { get { return playerMaleCharacter; } }

		public string IPName { get { return ipName; } }
	}
}
