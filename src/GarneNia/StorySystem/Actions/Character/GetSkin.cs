using GarneNia.Character;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace GarneNia.StorySystem.Actions.Character {
    /// <summary>
    /// Reads the current skin name of the character into a parameter.
    /// </summary>
    [AddComponentMenu("Raltarix/Character/Character: Get Skin")]
    public sealed class GetSkin : AbstractCharacterAction {
        /// <summary>
        /// The parameter that receives the skin name.
        /// </summary>
        [SerializeField]
        [Parameter(AllowedType = ParameterAttribute.Type.ParameterReference, Optional = ParameterAttribute.OptionalType.Required)]
        private StringParameter skinName;

        /// <summary>
        /// When the state enters.
        /// </summary>
        public override void OnStateEnter() {
            base.OnStateEnter();
            ICharacterRecord record = GetCharacterRecord(Character, Player);
            if (record != null) {
                // Leaves the parameter unchanged when no character resolves.
                skinName.Value = record.SkinName;
            }
        }
    }
}
