/*
 * Debug panel with three buttons, each calling AdsManager.ShowUnityAd for one named placement. The
 * default play type is used, so nothing is shown when the player counts as having no ads or no ad
 * is ready.
 */
using GarneNia.Platform.Ads;
using elbeRo.Debugging.Console;
using UnityEngine;

namespace GarneNia.Debugging
{
	public class AdsConsole : AbstractConsole 
	{
		public override string Name
		{
			get { return "Ads"; }
		}

        public AdsConsole() : base()
        {
        }

		public override void OnGUI()
		{
            if (GUILayout.Button("Show preEpisode"))
            {
                AdsManager.ShowUnityAd("preEpisode");
            }

            if (GUILayout.Button("Show midEpisode"))
            {
                AdsManager.ShowUnityAd("midEpisode");
            }

            if (GUILayout.Button("Show postEpisode"))
            {
                AdsManager.ShowUnityAd("postEpisode");
            }
        }
	}
}
