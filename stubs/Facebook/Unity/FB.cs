// Stand-in of the Facebook SDK for Unity (not Facebook): init at once, login of a local user with a token kept on the device, app links, unpaid Canvas payments, app events kept in a list.
namespace Facebook.Unity
{
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;

	public sealed class FB : ScriptableObject
	{
		/// <summary>The Facebook user id of the person at this device.</summary>
		public static string LocalUserId { get; } = "100000000000001";

		/// <summary>The app events logged, oldest first; a purchase is the event "fb_mobile_purchase".</summary>
		public static readonly List<(string Name, float? ValueToSum, Dictionary<string, object> Parameters)> LoggedAppEvents = new List<(string, float?, Dictionary<string, object>)>();

		public static bool IsInitialized { get; private set; }

		public static bool IsLoggedIn
		{
			get { return AccessToken.CurrentAccessToken != null && AccessToken.Find(AccessToken.CurrentAccessToken.TokenString) != null; }
		}

		/// <summary>Where the device keeps the login between runs.</summary>
		private static string TokenFile
		{
			get { return System.IO.Path.Combine(Application.persistentDataPath, "facebook-login.txt"); }
		}

		/// <summary>Finishes at once, takes back the login kept on the device, then calls onInitComplete.</summary>
		public static void Init(InitDelegate onInitComplete = null)
		{
			FB.IsInitialized = true;
			if (AccessToken.CurrentAccessToken == null && System.IO.File.Exists(FB.TokenFile))
			{
				string[] lines = System.IO.File.ReadAllLines(FB.TokenFile);
				AccessToken.CurrentAccessToken = new AccessToken(lines[0], lines.Skip(1));
			}

			if (onInitComplete != null)
				onInitComplete();
		}

		public static void ActivateApp()
		{
		}

		/// <summary>The local user accepts: a new token becomes AccessToken.CurrentAccessToken and the callback gets it.</summary>
		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			AccessToken.CurrentAccessToken = new AccessToken(FB.LocalUserId, permissions ?? new string[0]);
			System.IO.File.WriteAllLines(FB.TokenFile, new[] { FB.LocalUserId }.Concat(AccessToken.CurrentAccessToken.Permissions));
			if (callback != null)
				callback(new LoginResult(AccessToken.CurrentAccessToken));
		}

		public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
		{
			FB.LoggedAppEvents.Add((logEvent, valueToSum, parameters == null ? new Dictionary<string, object>() : new Dictionary<string, object>(parameters)));
		}

		public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null)
		{
			Dictionary<string, object> withCurrency = parameters == null ? new Dictionary<string, object>() : new Dictionary<string, object>(parameters);
			withCurrency["fb_currency"] = currency ?? "USD";
			FB.LogAppEvent("fb_mobile_purchase", logPurchase, withCurrency);
		}

		/// <summary>The app was started directly, not from a link, so the link is empty.</summary>
		public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback)
		{
			callback(new AppLinkResult(string.Empty));
		}

		/// <summary>The Facebook Canvas (web) calls.</summary>
		public sealed class Canvas
		{
			/// <summary>No payment is made here: the callback gets a declined payment.</summary>
			public static void Pay(string product, string action = "purchaseitem", int quantity = 1, int? quantityMin = null, int? quantityMax = null, string requestId = null, string pricepointId = null, string testCurrency = null, FacebookDelegate<IPayResult> callback = null)
			{
				if (callback != null)
					callback(new PayResult("Payment declined: no payment is made for " + product + "."));
			}
		}

		/// <summary>The calls of the mobile SDKs.</summary>
		public sealed class Mobile
		{
			/// <summary>No link was followed before the install, so the link is empty.</summary>
			public static void FetchDeferredAppLinkData(FacebookDelegate<IAppLinkResult> callback = null)
			{
				if (callback != null)
					callback(new AppLinkResult(string.Empty));
			}
		}
	}
}
