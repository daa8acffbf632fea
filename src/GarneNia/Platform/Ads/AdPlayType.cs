/*
 * Ad play mode. kForceAdToPlay is 0, so it is the default value.
 */
namespace GarneNia.Platform.Ads
{
	public enum AdPlayType
	{
		kForceAdToPlay,

		kPlayOnlyIfPlayerHasAds 
	}
}
