/*
 * Adds an episode to the base dialog: Show stores the given episode in CurrentEpisode before
 * showing, so subclasses can read it when building their content.
 */
using GarneNia.Platform.Data;
using elbeRo.UI.Window;
using UnityEngine;
using UnityEngine.UI;

namespace GarneNia.UI.Dialogs
{
    public abstract class AbstractEpisodeDialog<T> : AbstractDialog<T>
        where T : MonoBehaviour, elbeRo.Singleton.ISingleton, IModalDialog
    {
        public EpisodeMetadata CurrentEpisode { get; private set; }

        protected AbstractEpisodeDialog() { }

        public void Show(EpisodeMetadata currentEpisode)
        {
            CurrentEpisode = currentEpisode;
            ShowInternal();
        }
    }
}
