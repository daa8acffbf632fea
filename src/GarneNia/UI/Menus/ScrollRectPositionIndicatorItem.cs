namespace GarneNia.UI.Menus
{
    using elbeRo.AssetVerifier.Attributes;
    using elbeRo.General;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// An indicator item for the <see cref="ScrollRectPositionIndicator"/>.
    /// </summary>
    public class ScrollRectPositionIndicatorItem : CachedMonoBehaviour
    {
        /// <summary>Active indicator</summary>
        [SerializeField]
        [VerifyNotNull]
        private GameObject active;

        protected override void OnEnable()
        {
            base.OnEnable();

            // Every pooled indicator starts inactive; the owner activates one after enabling it.
            this.SetActive(false);
        }

        /// <summary>
        /// Sets the active state.
        /// </summary>
        /// <param name="active">If set to <c>true</c> the active indicator is shown.</param>
        public void SetActive(bool active)
        {
            this.active.SetActive(active);
        }
    }
}
