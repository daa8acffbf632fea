// Stand-in of Unity Ads (not an ad network): what the caller passes to Advertisement.Show: who hears the result.
namespace UnityEngine.Advertisements
{
	using System;

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}
}
