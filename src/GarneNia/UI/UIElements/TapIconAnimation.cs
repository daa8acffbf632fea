using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace GarneNia.UI.UIElements
{
    [AddComponentMenu("GarneNia/UI/UI: Tap Icon Animation")]
    public class TapIconAnimation : MonoBehaviour
    {
        /// <summary>
        /// The UI canvas that the touch coordinates will be transformed to.
        /// </summary>
        [SerializeField]
        private Canvas canvas;
        /// <summary>
        /// The icon to animate to replace the cursor.
        /// </summary>
        [SerializeField]
        private GameObject iconImage;
        /// <summary>
        /// The scale the tap image will start at.
        /// </summary>
        [SerializeField, Tooltip("The scale the tap image will start at.")]
        private float startingScale;
        /// <summary>
        /// How long the tap animation will last.
        /// </summary>
        [SerializeField, Tooltip("How long the tap animation will last.")]
        private float effectTime = 0.25f;

        /// <summary>
        /// The scale we will lerp the tap image to.
        /// </summary>
        [SerializeField, Tooltip("The scale we will lerp the tap image to.")]
        private float targetScale = 1f;

        private Coroutine TappedCoroutine { get; set; }

        private bool ScreenTapped { get; set; }

        private void OnDisable()
        {
            StopCoroutine();
        }

        private void Update()
        {
            bool screenTapCheck = false;

            // Touch input only; mouse clicks do not trigger the effect.
            screenTapCheck = UnityEngine.Input.touchCount > 0;
            // Is the screen being tapped, and the screen was not tapped previous frame?
            if (screenTapCheck && !ScreenTapped)
            {
                StartTapBehaviour();
            }

            ScreenTapped = screenTapCheck;
        }

        public void StartTapBehaviour()
        {
            // A new tap cancels the running animation so only one icon effect plays.
            StopCoroutine();

            Vector2 screenPos = Vector2.zero;
            // With no touch, as when called directly, the icon is placed at screen origin.
            if (UnityEngine.Input.touchCount > 0)
            {
                screenPos = UnityEngine.Input.GetTouch(0).position;
            }

            Vector2 localPos;
            // Converts through the canvas camera so placement works for camera-space canvases as
            // well as overlay ones.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, screenPos, canvas.worldCamera, out localPos);
            transform.position = canvas.transform.TransformPoint(localPos);

            iconImage.SetActive(true);
            TappedCoroutine = StartCoroutine(AnimationCoroutine());
        }

        private IEnumerator AnimationCoroutine()
        {
            var image = iconImage.GetComponent<Image>();
            // Resets alpha instantly before starting the fade, since a cancelled fade can leave it
            // partly transparent.
            image.CrossFadeAlpha(1, 0, true);
            image.transform.localScale = new Vector3(startingScale, startingScale, 1);
            image.CrossFadeAlpha(0, effectTime, true);

            float currentTime = 0f;
            // Last frame may overshoot effectTime; Lerp clamps the factor to 1 so scale ends at
            // targetScale. An effectTime of zero or less skips the loop and hides the icon at
            // once.
            while (currentTime < effectTime)
            {
                var deltaTime = Time.deltaTime;
                currentTime += deltaTime;
                float newScale = Mathf.Lerp(startingScale, targetScale, currentTime / effectTime);
                iconImage.transform.localScale = new Vector3(newScale, newScale, 1);
                yield return null;
            }

            iconImage.SetActive(false);
        }

        private void StopCoroutine()
        {
            if (TappedCoroutine != null)
            {
                StopCoroutine(TappedCoroutine);
            }
        }
    }
}
