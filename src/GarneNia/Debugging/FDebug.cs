/*
 * Keeps a debug-build switch that can be turned off at runtime but can never read true when
 * Unity's own debug-build flag is false. It also offers an assertion hook whose calls exist only
 * in DEBUG builds.
 */
using SdkCore;
using UnityEngine;
using ChilliConnect;
using System.Diagnostics;

namespace GarneNia.Debugging
{
	/// <summary>
    /// Raltarix debug stuff
	/// </summary>
	public static class FDebug
	{
        private static bool isDebugBuild = UnityEngine.Debug.isDebugBuild;

        public static bool IsDebugBuild
        {
            get
            {
                // Both flags must be true, so setting IsDebugBuild to true in a release build
                // still reads false.
                return isDebugBuild && UnityEngine.Debug.isDebugBuild;
            }
            set
            {
                isDebugBuild = value;
            }
        }

        /// <summary>
        /// Because of the Conditional attribute, calls to this method are removed wherever the
        /// DEBUG symbol is not defined, and their arguments are not evaluated.
        /// </summary>
        [Conditional("DEBUG")]
        public static void AssertNotNull(object obj, string message = "")
        {
        }
    }
}
