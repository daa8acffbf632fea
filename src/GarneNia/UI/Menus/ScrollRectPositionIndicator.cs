namespace GarneNia.UI.Menus
{
    using System.Collections.Generic;
    using elbeRo.AssetVerifier.Attributes;
    using elbeRo.Extensions;
    using elbeRo.General;
    using elbeRo.Pooling;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Shows the scroll position.
    /// </summary>
    public class ScrollRectPositionIndicator : CachedMonoBehaviour
    {
        /// <summary>The connected scroll view.</summary>
        [SerializeField]
        [VerifyNotNull]
        private ScrollRect scrollRect;
        /// <summary>The parent of the indicator list.</summary>
        [SerializeField]
        [VerifyNotNull]
        private LayoutGroup parent;
        /// <summary>Connected Indicator prefab.</summary>
        [SerializeField]
        [VerifyNotNull]
        private GameObject indicatorPrefab;
        
        /// <summary>
        /// Child count seen at the last rebuild, compared with the content's count every frame.
        /// </summary>
        private int lastChildCount;

        #region AbstractMonoBehaviour

        /// <summary>
        /// See <see cref="AbstractMonoBehaviour.OnEnable" />
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();

            // The template stays inactive so it is never shown itself.
            this.indicatorPrefab.SetActive(false);

            this.scrollRect.onValueChanged.AddListener(this.HandleScrollPositionChangedEvent);
        }

        /// <summary>
        /// See <see cref="AbstractMonoBehaviour.OnDisable" />
        /// </summary>
        private void OnDisable()
        {
            this.scrollRect.onValueChanged.RemoveListener(this.HandleScrollPositionChangedEvent);
        }

        /// <summary>
        /// See <see cref="AbstractMonoBehaviour.Update" />
        /// </summary>
        private void Update()
        {
            // Rebuilds whenever the count differs from lastChildCount, which is derived from the
            // indicator parent rather than from the content.
            if (this.lastChildCount != this.scrollRect.content.childCount)
            {
                this.UpdateIndicatorList();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>Updates the indicator list.</summary>
        private void UpdateIndicatorList()
        {
            // Clear the item list
            this.parent.ClearItems<ScrollRectPositionIndicatorItem>(false);
            // Counting starts from the children left after clearing and is then increased once per
            // indicator added.
            this.lastChildCount = this.parent.transform.childCount;

            if (this.scrollRect)
            {
                using (CachedList<RectTransform> childs = CachedList<RectTransform>.Get())
                {
                    int closestChildIndex = this.GetClosestChildIndex(this.scrollRect, childs);

                    // One indicator per active content child; only the closest child's indicator
                    // is marked active.
                    for (int index = 0; index < childs.Count; index++)
                    {
                        this.AddScrollIndicatorItem(index == closestChildIndex);
                        this.lastChildCount++;
                    }
                }
            }
        }

        /// <summary>Gets the index of the closest child.</summary>
        /// <param name="scrollRect">The scroll rect.</param>
        /// <param name="activeChilds">The child object list.</param>
        /// <returns>Returns the closest child.</returns>
        private int GetClosestChildIndex(ScrollRect scrollRect, IList<RectTransform> activeChilds)
        {
            scrollRect.content.GetComponent<RectTransform>().GetActivateChilds(activeChilds);
            RectTransform closestChild = scrollRect.GetClosestTransform(activeChilds);

            int closestChildIndex = activeChilds.IndexOf(closestChild);
           
            return closestChildIndex;
        }


        /// <summary>Adds a scroll indicator item.</summary>
        /// <param name="active">If set to <c>true</c> the item is activated.</param>
        private void AddScrollIndicatorItem(bool active)
        {
            GameObject go = GameObjectPool.Instantiate(
                                this.indicatorPrefab,
                                this.parent.transform);

            go.SetActive(true);

            ScrollRectPositionIndicatorItem scrollRectItem = go.GetComponent<ScrollRectPositionIndicatorItem>();
            scrollRectItem.SetActive(active);
        }

        /// <summary>Handles the scroll position changed event.</summary>
        /// <param name="scrollPosition">The scroll position.</param>
        private void HandleScrollPositionChangedEvent(Vector2 scrollPosition)
        {
            // Rebuilds only when the scroll has come to rest, not on every frame of movement.
            if (this.scrollRect.velocity.sqrMagnitude <= float.Epsilon)
            {
                this.UpdateIndicatorList();
            }
        }

        #endregion
    }
}
