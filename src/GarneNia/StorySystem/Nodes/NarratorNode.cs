using UnityEngine;
using StoryTime.StoryStateMachine.Nodes;
using elbeRo.Attributes;
using elbeRo.AssetVerifier;
using elbeRo.AssetVerifier.Attributes;
using GarneNia.Player;
using StoryTime.Characters;

namespace GarneNia.StorySystem.Nodes
{
    /// <summary>
    /// Narrator nodes are used to provide lines of dialog that are not belonging to any character.  They are used to provide information or atmosphere.
    /// </summary>
    [AddComponentMenu("Create/Narrator Node")]
    public class NarratorNode : StoryTime.StoryStateMachine.Nodes.NarratorNode
    {
        /// <summary>
        /// Localization id used when the player's gender has the female flag; an empty value falls
        /// back to the base Text id.
        /// </summary>
        [SerializeField, LocalizedString, VerifyLocalizationAvailable(Serverity = MessageSeverity.Info), VerifyNotNullOrEmpty(Serverity = MessageSeverity.Info)]
        private string femaleText;
        [SerializeField, LocalizedString, VerifyLocalizationAvailable(Serverity = MessageSeverity.Info), VerifyNotNullOrEmpty(Serverity = MessageSeverity.Info)]
        private string maleText;
        [SerializeField]
        private bool bouncyEffect;
        [SerializeField, Tooltip("If checked, the narrator icon image will be shown behind the textbox.  Use when the narrator represents a character.")]
        private bool showNarratorIcon;
        [SerializeField, Tooltip("If checked, the narrator text box will be changed to represent a text message on a phone.")]
        private bool isTextMessage;

        /// <summary>
        /// The female text to use in case the player is a female.
        /// </summary>
        public string FemaleText { get { return femaleText; } }

        /// <summary>
        /// The male text to use in case the player is a male.
        /// </summary>
        public string MaleText { get { return maleText; } }

        /// <summary>
        /// Indicate whether to animate the character with a bouncy effect
        /// </summary>
        public bool BouncyEffect { get { return bouncyEffect; } }

        /// <summary>
        /// Indicate whether to show the narrator icon behind the textbox.
        /// </summary>
        public bool ShowNarratorIcon { get { return showNarratorIcon; } set { showNarratorIcon = value; } }

        /// <summary>
        /// Indicate whether to show the view as a text message.
        /// </summary>
        public bool IsTextMessage { get { return isTextMessage; } set { isTextMessage = value; } }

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

            // An empty gendered id falls back to Text.
            if (string.IsNullOrEmpty(retVal))
            {
                retVal = Text;
            }

            return retVal;
        }
    }
}
