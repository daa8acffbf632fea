using GarneNia.Character;
using UnityEngine;

namespace GarneNia.StorySystem.Actions.Character {
    /// <summary>
    /// Used to display a specific character mood or feeling.
    /// </summary>
    [AddComponentMenu("Raltarix/Character/Character: Set Expression")]
    public sealed class SetExpression : AbstractCharacterAction {
        /// <summary>
        /// The expression to display on the target character.
        /// </summary>
        [SerializeField]
        private string expressionName = "Neutral";

        /// <summary>
        /// The expression to display on the target character.
        /// </summary>
        public string ExpressionName {
            get { return expressionName; }
            set { expressionName = value; }
        }

        /// <summary>
        /// When the state enters.
        /// </summary>
        public override void OnStateEnter() {
            base.OnStateEnter();
            ICharacterRecord record = GetCharacterRecord(Character, Player);
            if (record != null) {
                // Passed unchecked; an unknown name is left to the controller.
                record.Controller.SetExpression(expressionName);
            }
        }
    }
}
