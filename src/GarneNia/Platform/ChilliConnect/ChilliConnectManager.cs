using ChilliConnect;
using GarneNia.Platform.Data;
using elbeRo.Singleton;
using elbeRo.Platform;
using UnityEngine;
using System.Collections.Generic;

namespace GarneNia.Platform.ChilliConnect
{
    /// <summary>
    /// Static class managing ChilliConnect connections and calls
    /// </summary>
	public static class ChilliConnectManager
	{
		#region Development
		/// <summary>
		/// Used only when no runtime setting named chilliConnectToken exists.
		/// </summary>
		private const string debugGameToken = "YOUR_CHILLICONNECT_GAME_TOKEN";
		#endregion

		private static ChilliConnectSdk chilliConnect;
		private static string chilliConnectId;
		private static string chilliConnectSecret;
		public const string LoginStepsMetadataKey = "LoginSteps";
		private static List<string> loginSteps = new List<string>();

		/// <summary>
		/// The SDK is created once, on first use of this class.
		/// </summary>
		static ChilliConnectManager()
		{
			var chilliDebugMode = true;
			chilliConnect = new ChilliConnectSdk(RuntimePlayerSettings.Get("chilliConnectToken", debugGameToken), chilliDebugMode);
		}
		
		/// <summary>
		/// Gets or sets the chilli connect identifier.
		/// </summary>
		/// <value>The chilli connect identifier.</value>
		public static string ChilliConnectId
		{
			// The stored player pref wins. The in-memory field is only the default when nothing is
			// stored.
			get { return PlayerPrefsManager.GetString("ChilliConnectId", chilliConnectId); }
			set
			{
				// Kept in memory and in player prefs, so the id survives restarts.
				chilliConnectId = value;
				PlayerPrefsManager.SetString("ChilliConnectId", value);
				
				Debug.Log("ChilliConnectId Received: " + value);
			}
		}

		public static ChilliConnectSdk Sdk
		{
			get { return chilliConnect; }
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether this instance is linked to facebook.
		/// </summary>
		/// <value><c>true</c> if this instance is linked to facebook; otherwise, <c>false</c>.</value>
		public static bool IsLinkedToFacebook { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance has refreshed session.
		/// </summary>
		/// <value><c>true</c> if this instance has refreshed session; otherwise, <c>false</c>.</value>
		public static bool SessionStarted { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is logged in chilliconnect service
		/// </summary>
		/// <value><c>true</c> if this instance is logged in; otherwise, <c>false</c>.</value>
		public static bool IsLoggedIn { get; set; }

		/// <summary>
		/// Gets a value indicating whether this instance has purchased starter pack.
		/// </summary>
		/// <value><c>true</c> if this instance has purchased starter pack; otherwise, <c>false</c>.</value>
		public static bool HasPurchasedStarterPack
		{
			get {
				// Read from EconomySettings' inventory on every access, not cached here.
				return EconomySettings.Instance.GetPlayerInventoryItem<GarneNia.Platform.Data.IAPPlayerInventoryItem>("STARTERPACK_ITEM") != null;
			}
		}

		public static bool HasPurchasedNoAds
		{
			get {
				return EconomySettings.Instance.GetPlayerInventoryItem<GarneNia.Platform.Data.IAPPlayerInventoryItem>("NO_ADS_ITEM") != null;
			}
		}

		/// <summary>
		/// Gets or sets the chilli connect secret.
		/// </summary>
		/// <value>The secret.</value>
		public static string ChilliConnectSecret { 
			// Same rule as the id: the stored pref wins over the in-memory field.
			get { return PlayerPrefsManager.GetString("ChilliConnectSecret", chilliConnectSecret); }
			set
			{
				chilliConnectSecret = value;
				PlayerPrefsManager.SetString("ChilliConnectSecret", value);
			}
		}
		
		// i.e. test, live, update-12.3.4
		public static string ChilliConnectEconomyVersion { get; set; }

		/// <summary>
		/// Steps accumulate until ClearLoginSteps is called, and duplicates are kept.
		/// </summary>
		public static void AddLoginStep(string loginStep)
		{
			loginSteps.Add(loginStep);
		}

		public static void ClearLoginSteps()
		{
			loginSteps.Clear();
		}
		
		public static void AddLoginStepsToMetadata(Dictionary<string, object> metadata)
		{
			// Adds the live list, not a copy, so steps added later also appear. An existing key is
			// left unchanged.
			if(!metadata.ContainsKey(LoginStepsMetadataKey))
				metadata.Add(LoginStepsMetadataKey, loginSteps);
		}
	}
}
