/*
 * Replaces the shown text with the selected choice's localized text, keeping the current text when
 * that text is null or empty; the choice is assumed to be a TextChoice.
 */
namespace StoryTime.StoryStateMachine.View {
    using StoryTime.StoryStateMachine.Choices;

    [UnityEngine.AddComponentMenu("StoryTime/View/Story Views: Selected Text Choice View")]
    public class SelectedTextChoiceView : AbstractTextView {
        public override void OnStoryChoiceSelected (IChoice choice) {
            base.OnStoryChoiceSelected (choice);
            TextChoice textChoice = choice as TextChoice;
            string text = textChoice.GetLocalizedText ();
            if(!string.IsNullOrEmpty (text)) {
                this.SetText (text);
            }
        }
    }
}
