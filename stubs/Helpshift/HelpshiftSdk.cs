// Stand-in of the Helpshift support SDK (not Helpshift): keeps the rate-app URLs; the FAQ screens asked for are written to the log.
namespace Helpshift
{
	using System.Collections.Generic;

	public class HelpshiftSdk
	{
		private static readonly HelpshiftSdk instance = new HelpshiftSdk();

		private HelpshiftSdk()
		{
		}

		/// <summary>The store URL of each rate-app alert shown, oldest first.</summary>
		public List<string> RateAppAlertsShown { get; } = new List<string>();

		public static HelpshiftSdk getInstance()
		{
			return HelpshiftSdk.instance;
		}

		public void install(string apiKey, string domainName, string appId)
		{
		}

		public void registerDeviceToken(string deviceToken)
		{
		}

		public void showFAQsWithMeta(Dictionary<string, object> meta)
		{
			UnityEngine.Debug.Log("Helpshift: FAQs shown with the metadata " + string.Join(", ", meta.Keys));
		}

		public void showAlertToRateAppWithURL(string url)
		{
			this.RateAppAlertsShown.Add(url);
		}
	}
}
