using UnityEngine;
using elbeRo.Graphs;
using elbeRo.Attributes;
using elbeRo.AssetVerifier;
using elbeRo.AssetVerifier.Attributes;
using StoryTime.StoryStateMachine.Nodes;
using StoryTime.StoryStateMachine.Choices;
using StoryTime;
using elbeRo.Singleton;
using GarneNia.UI.Dialogs;
using GarneNia.UI.Dialogs.Story;
using elbeRo.StateMachine;
using StoryTime.Characters;
using GarneNia.Player;
using StoryTime.StoryStateMachine;
using SdkCore;
using elbeRo.UI.Window;

namespace GarneNia.StorySystem.Nodes
{
    /// <summary>
    /// Character nodes are fundamental blocks of the raltarix story system.  They specify when a character will appear on screen and what
    /// they will be saying.  Character expressions also change with each various node.
    /// </summary>
    [AddComponentMenu("Create/Character Node")]
    public class CharacterNode : StoryTime.StoryStateMachine.Nodes.CharacterNode, ICharacterNode
    {
        /// <summary>
        /// Sentinel shown in the expression popup; ExpressionName returns null for it so the view
        /// keeps whatever expression the character already has.
        /// </summary>
        private const string currentExpressionConstant = "<Keep Current>";

        /// <summary>
        /// Localization id used when the player's gender has the female flag; an empty value falls
        /// back to the base Text id.
        /// </summary>
        [SerializeField, LocalizedString, VerifyLocalizationAvailable(Serverity = MessageSeverity.Info), VerifyNotNullOrEmpty(Serverity = MessageSeverity.Info)]
        private string femaleText;
        /// <summary>
        /// Localization id used when the player's gender has the male flag; an empty value falls
        /// back to the base Text id.
        /// </summary>
        [SerializeField, LocalizedString, VerifyLocalizationAvailable(Serverity = MessageSeverity.Info), VerifyNotNullOrEmpty(Serverity = MessageSeverity.Info)]
        private string maleText;

        [SerializeField]
        private bool player;

        [SerializeField, StringPopup(currentExpressionConstant, "Neutral", "Surprised", "Sad", "Angry", "Embarrassed", "Happy")]
        private string expressionName = "Neutral";
        [SerializeField]
        private string skinName;

        [SerializeField]
        private bool isThinking;

        [SerializeField]
        private bool bouncyEffect;

        /// <summary>
        /// What the character looks like via the addressable asset.
        /// </summary>
        public string SkinName { get { return skinName; } set { skinName = value; } }

        /// <summary>
        /// What the character should look like in regards to their facial expression.
        /// </summary>
        public string ExpressionName { get { return currentExpressionConstant.Equals(expressionName) ? null : expressionName; } set { expressionName = value; } }

        /// <summary>
        /// Thoughts have different visuals for story nodes, like a cloud.
        /// </summary>
        public bool IsThinking { get { return isThinking; } set { isThinking = value; } }

        /// <summary>
        /// Is the player speaking or "thinking?"
        /// </summary>
        public bool IsPlayer { get { return player; } protected set { player = value; } }

        /// <summary>
        /// Whether to apply a bouncy effect to the character's appearance.
        /// </summary>
        public bool BouncyEffect { get { return bouncyEffect; } set { bouncyEffect = value; } }

        /// <summary>
        /// The female text to use in case the player is a female.
        /// </summary>
        public string FemaleText { get { return femaleText; } }

        /// <summary>
        /// The male text to use in case the player is a male.
        /// </summary>
        public string MaleText { get { return maleText; } }

        /// <summary>
        /// The character record that the character resembles.
        /// </summary>
        /// <returns>The character record of this character node.</returns>
        public override ICharacterRecord GetCharacterRecord()
        {
            // Player-spoken lines ignore the base record and take the local player's own character
            // record.
            if(player)
            {
                return LocalPlayer.Instance.Record.PlayerCharacterRecord;
            }

            return base.GetCharacterRecord();
        }

        /// <inheritdoc/>
        public override string GetLocalizedText()
        {
            Gender gender = LocalPlayer.Instance.GetGender();
            // The result is a localization id, not display text; it is resolved by the call below.
            string id = GetLocaIdFromGender(gender);
            return GetLocalizedText(id);
        }

        private string GetLocaIdFromGender(Gender gender)
        {
            // Base Text is the default when neither gender flag is set.
            string retVal = Text;

            if ((gender & Gender.Male) != 0) retVal = MaleText;
            // Checked after Male, so a gender value with both flags set resolves to the female
            // text.
            if ((gender & Gender.Female) != 0) retVal = FemaleText;

            // An unfilled gendered field never yields an empty line; it falls back to Text.
            if (string.IsNullOrEmpty(retVal))
            {
                retVal = Text;
            }

            return retVal;
        }
    }
}
