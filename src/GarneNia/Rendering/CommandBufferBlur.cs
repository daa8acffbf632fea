/*
 * Blurs what this object's camera has already rendered and publishes the result as the global
 * texture _GrabBlurTexture. After opaque image effects, a command buffer copies the screen,
 * downsamples it to half size and blurs it in alternating horizontal and vertical passes. Setup
 * runs on enable and on every Update, but a buffer is built only once per camera. Cleanup removes
 * the buffers and destroys the material on both enable and disable.
 */
using System.Collections.Generic;
using elbeRo.General;
using UnityEngine;
using UnityEngine.Rendering;

namespace GarneNia.Rendering {
    [AddComponentMenu("Raltarix/Rendering/CommandBuffer Blur")]
    [ExecuteInEditMode]
    public class CommandBufferBlur : CachedMonoBehaviour {
        [SerializeField]
        private Shader blurShader;
        private Material cachedMaterial;
        private Camera cachedCamera;
        [SerializeField]
        private int blurSteps = 3;
        
        /// <summary>
        /// Only cachedCamera is ever added, so this holds at most one entry; it doubles as the
        /// "already built" flag.
        /// </summary>
        private Dictionary<Camera, CommandBuffer> cameraDictionary = new Dictionary<Camera, CommandBuffer>();

        protected override void OnEnable() {
            Cleanup();
            cachedCamera = GetComponent<Camera>();
            SetupCommandBuffer();
        }

        private void Update() {
            SetupCommandBuffer();
        }

        private void OnDisable() {
            Cleanup();
        }

        private void SetupCommandBuffer() {
            if (!cachedCamera) {
                return;
            }

            // If the object is inactive while the component is still enabled, the buffer is torn
            // down instead of built.
            if (!gameObject.activeInHierarchy && enabled) {
                Cleanup();
                return;
            }

            // Without this check, Update would add a new buffer to the camera every frame.
            if (cameraDictionary.ContainsKey(cachedCamera)) {
                return;
            }

            if (!cachedMaterial) {
                cachedMaterial = new Material(blurShader) {
                    hideFlags = HideFlags.HideAndDontSave
                };
            }

            var commandBuffer = new CommandBuffer();
            commandBuffer.name = "Grab screen and blur";
            cameraDictionary[cachedCamera] = commandBuffer;

            var screenCopyID = Shader.PropertyToID("_ScreenCopyTexture");
            // Width and height of -1 mean full camera resolution, and -2 further down means half,
            // so each blur pass touches a quarter of the pixels.
            commandBuffer.GetTemporaryRT(screenCopyID, -1, -1, 0, FilterMode.Bilinear);
            commandBuffer.Blit(BuiltinRenderTextureType.CurrentActive, screenCopyID);
            
            var blurredID = Shader.PropertyToID("_Temp1");
            var blurredID2 = Shader.PropertyToID("_Temp2");
            commandBuffer.GetTemporaryRT(blurredID, -2, -2, 0, FilterMode.Bilinear);
            commandBuffer.GetTemporaryRT(blurredID2, -2, -2, 0, FilterMode.Bilinear);
            commandBuffer.Blit(screenCopyID, blurredID);

            // The full-size copy is freed as soon as it has been downsampled.
            commandBuffer.ReleaseTemporaryRT(screenCopyID);
            for (int i = 0; i < blurSteps; i++) {
                // Sample spread grows with each step: with blurSteps 3 the offsets are 2, 4 and 6
                // pixels, so on a 1920-wide screen the first is 2/1920.
                commandBuffer.SetGlobalVector("offsets", new Vector4(2 * (i + 1f) / Screen.width, 0, 0, 0));
                commandBuffer.Blit(blurredID, blurredID2, cachedMaterial);
                commandBuffer.SetGlobalVector("offsets", new Vector4(0, 2 * (i + 1f) / Screen.height, 0, 0));
                commandBuffer.Blit(blurredID2, blurredID, cachedMaterial);
            }

            // Each iteration ends by writing back into blurredID, so it holds the final blur.
            commandBuffer.SetGlobalTexture("_GrabBlurTexture", blurredID);
            cachedCamera.AddCommandBuffer(CameraEvent.AfterImageEffectsOpaque, commandBuffer);
        }

        private void Cleanup() {
            foreach (KeyValuePair<Camera, CommandBuffer> cameraAndCommandBuffer in cameraDictionary) {
                if (cameraAndCommandBuffer.Key) {
                    cameraAndCommandBuffer.Key.RemoveCommandBuffer(CameraEvent.AfterImageEffectsOpaque, cameraAndCommandBuffer.Value);
                }
            }
            cameraDictionary.Clear();
            // DestroyImmediate is needed because this also runs in edit mode, where Destroy is not
            // allowed.
            DestroyImmediate(cachedMaterial);
        }
    }
}
