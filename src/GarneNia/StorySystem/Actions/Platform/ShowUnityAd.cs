/*
 * Requests a Unity ad for the inspector-selected placement each time its state is entered, passing
 * AdsManager the kPlayOnlyIfPlayerHasAds play type.
 */
using StoryTime.StoryStateMachine.Actions;
using GarneNia.Platform.Ads;

namespace GarneNia.StorySystem.Actions.Platform
{
    [UnityEngine.AddComponentMenu("Raltarix/Platform/Platform: Show Unity Ad")]
    public sealed class ShowUnityAd : AbstractAction
    {
        [UnityEngine.SerializeField]
        [elbeRo.Attributes.StringPopup("preEpisode", "midEpisode", "postEpisode")]
        private string placement = "preEpisode";

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            AdsManager.ShowUnityAd(placement, AdPlayType.kPlayOnlyIfPlayerHasAds);
        }
    }
}
