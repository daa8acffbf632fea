/*
 * Loading-screen component that starts loading the "Main" scene each time it is enabled. Every
 * frame it copies the load operation's progress into a slider and a percentage label.
 */
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Extensions;
using elbeRo.General;
using elbeRo.Utilities;
using UnityEngine;
using UnityEngine.UI;

namespace GarneNia.Platform
{
    [AddComponentMenu("Raltarix/Platform/Platform: Scene Loader")]
    public class SceneLoader : CachedMonoBehaviour
    {
        [SerializeField]
        [VerifyNotNull]
        private Slider progressBar = null;

        [SerializeField]
        [VerifyNotNull]
        private Text progressPercentage = null;

        protected override void OnEnable()
        {
            base.OnEnable();
            
            SceneUtility.LoadScene("Main", null, 1, false);
        }
        
        private void Update()
        {
            // No load operation exists until loading has started, so the UI is left unchanged
            // until then.
            if (SceneUtility.LoadOperation != null)
            {
                UpdateProgress(SceneUtility.LoadOperation.progress);
            }
        }

        private void UpdateProgress(float progress)
        {
            progressBar.value = progress;
            // The text is built from the slider's stored value rather than the raw progress, so
            // the label always matches what the bar shows.
            progressPercentage.text = progressBar.value.ToStringPercentage();
        }
    }
}
