// Stand-in of Unity Ads (not an ad network): how an ad ended.
namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Finished
	}
}
