// Stand-in of the Helpshift support SDK (not Helpshift): keeps what the game hands it (install keys, push token, the FAQ screens asked for with their metadata, rate-app URLs).
namespace Helpshift
{
	using System.Collections.Generic;

	public class HelpshiftSdk
	{
		private static readonly HelpshiftSdk instance = new HelpshiftSdk();

		private HelpshiftSdk()
		{
		}

		public string ApiKey { get; private set; }

		public string DomainName { get; private set; }

		public string AppId { get; private set; }

		public string DeviceToken { get; private set; }

		/// <summary>The metadata of each FAQ screen shown, oldest first.</summary>
		public List<Dictionary<string, object>> FAQsShown { get; } = new List<Dictionary<string, object>>();

		/// <summary>The store URL of each rate-app alert shown, oldest first.</summary>
		public List<string> RateAppAlertsShown { get; } = new List<string>();

		public static HelpshiftSdk getInstance()
		{
			return HelpshiftSdk.instance;
		}

		public void install(string apiKey, string domainName, string appId)
		{
			this.ApiKey = apiKey;
			this.DomainName = domainName;
			this.AppId = appId;
		}

		public void registerDeviceToken(string deviceToken)
		{
			this.DeviceToken = deviceToken;
		}

		public void showFAQsWithMeta(Dictionary<string, object> meta)
		{
			this.FAQsShown.Add(new Dictionary<string, object>(meta));
			UnityEngine.Debug.Log("Helpshift: FAQs shown with the metadata " + string.Join(", ", meta.Keys));
		}

		public void showAlertToRateAppWithURL(string url)
		{
			this.RateAppAlertsShown.Add(url);
		}
	}
}
