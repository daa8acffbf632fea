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
    /// Choice nodes fuse player decision-making into the story graph.  Character icons determine which player, if anybody/anything, is responsible
    /// for the choices being made.
    /// </summary>
    [AddComponentMenu("Create/Choice Node")]
    public class ChoiceNode : StoryTime.StoryStateMachine.Nodes.ChoiceNode, IChoiceNode
    {
        /// <summary>
        /// Localization id used when the player's gender has the female flag; an empty value falls
        /// back to the base Text id.
        /// </summary>
        [SerializeField, LocalizedString, VerifyLocalizationAvailable(Serverity = MessageSeverity.Info), VerifyNotNullOrEmpty(Serverity = MessageSeverity.Info)]
        private string femaleText;
        [SerializeField, LocalizedString, VerifyLocalizationAvailable(Serverity = MessageSeverity.Info), VerifyNotNullOrEmpty(Serverity = MessageSeverity.Info)]
        private string maleText;

        /// <summary>
        /// Unlike CharacterNode, the skin here has no public setter and the expression has no "keep
        /// current" sentinel.
        /// </summary>
        [SerializeField]
        private string skinName;

        [SerializeField]
        private string expressionName = "Neutral";

        [SerializeField]
        private bool isThinking;

        [SerializeField]
        private bool bouncyEffect;

        /// <summary>
        /// The female text to use in case the player is a female.
        /// </summary>
        public string FemaleText { get { return femaleText; } }

        /// <summary>
        /// The male text to use in case the player is a male.
        /// </summary>
        public string MaleText { get { return maleText; } }

        /// <summary>
        /// What the character looks like via the addressable asset.
        /// </summary>
        public string SkinName { get { return skinName; } }

        /// <summary>
        /// What the character should look like in regards to their facial expression.
        /// </summary>
        public string ExpressionName { get { return expressionName; } set { expressionName = value; } }

        /// <summary>
        /// Thoughts have different visuals for story nodes, like a cloud.
        /// </summary>
        public bool IsThinking { get { return isThinking; } set { isThinking = value; } }

        /// <summary>
        /// Indicate whether to animate the character with a bouncy effect
        /// </summary>
        public bool BouncyEffect { get { return bouncyEffect; } set { bouncyEffect = value; } }

        /// <summary>
        /// Choices are always from the player's perspective.
        /// </summary>
        public bool IsPlayer { get { return true; } }

        /// <summary>
        /// The character record that the character resembles.
        /// </summary>
        /// <returns>The character record of this character node.</returns>
        public override ICharacterRecord GetCharacterRecord()
        {
            // Choices always belong to the player, so the base record is never consulted.
            return LocalPlayer.Instance.Record.PlayerCharacterRecord;
        }

        /// <inheritdoc/>
        public override string GetLocalizedText()
        {
            Gender gender = LocalPlayer.Instance.GetGender();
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

            // An empty gendered id falls back to Text, so a missing translation still shows the
            // neutral line.
            if (string.IsNullOrEmpty(retVal))
            {
                retVal = Text;
            }

            return retVal;
        }
    }
}
