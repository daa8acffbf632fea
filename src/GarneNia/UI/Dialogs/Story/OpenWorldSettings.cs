/*
 * Holds the first-time flags for one world and the localization keys for its two first-time
 * message boxes. The flags persist in PlayerPrefs under uniqueName plus a fixed suffix, so each
 * world needs its own uniqueName. Load must run before the flags are read; until then they keep
 * their true defaults.
 */
using System.Runtime.Serialization;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Extensions;
using elbeRo.Singleton;
using UnityEngine;

namespace GarneNia.UI.Dialogs.Story
{
	public class OpenWorldSettings : ScriptableObject
	{
		[SerializeField]
		[VerifyNotNullOrEmpty]
		private string uniqueName;

		private const string FirstTimeVisitedKey = "FirstTimeVisited";
		private const string FirstTimeExitAvailableKey = "FirstTimeExitAvailable";

		[SerializeField]
		[VerifyNotNullOrEmpty]
		private string firstTimeMessageBoxTitle = "MessageBox.FirstTime.Title";

		[SerializeField]
		[VerifyNotNullOrEmpty]
		private string firstTimeMessageBoxContent = "MessageBox.FirstTime.Content";

		[SerializeField]
		[VerifyNotNullOrEmpty]
		private string exitMessageBoxTitle = "MessageBox.ExitFirstTime.Title";

		[SerializeField]
		[VerifyNotNullOrEmpty]
		private string exitMessageBoxContent = "MessageBox.ExitFirstTime.Content";

		[IgnoreDataMember]
		private bool firstTimeVisited = true;

		[IgnoreDataMember]
		private bool firstTimeExitAvailable = true;

		public bool FirstTimeVisited
		{
			get
			{
				return firstTimeVisited;
			}
			set
			{
				firstTimeVisited = value;
				// Stored inverted: true is written as 0 and false as 1, so a missing key read with
				// the default 0 means true.
				PlayerPrefs.SetInt(uniqueName + FirstTimeVisitedKey, value ? 0 : 1);
			}
		}

		public bool FirstTimeExitAvailable
		{
			get
			{
				return firstTimeExitAvailable;
			}
			set
			{
				firstTimeExitAvailable = value;
				PlayerPrefs.SetInt(uniqueName + FirstTimeExitAvailableKey, value ? 0 : 1);
			}
		}

		/// <summary>
		/// Each message property looks up the localized text for its key at the time of the call.
		/// </summary>
		public string FirstTimeMessageBoxTitle
		{
			get
			{
				return firstTimeMessageBoxTitle.GetLocalized();
			}
		}

		public string FirstTimeMessageBoxContent
		{
			get
			{
				return firstTimeMessageBoxContent.GetLocalized();
			}
		}

		public string ExitMessageBoxTitle
		{
			get
			{
				return exitMessageBoxTitle.GetLocalized();
			}
		}

		public string ExitMessageBoxContent
		{
			get
			{
				return exitMessageBoxContent.GetLocalized();
			}
		}

		/// <summary>
		/// Reads both flags. FirstTimeExitAvailable goes through its setter, which writes the value
		/// straight back to PlayerPrefs, while firstTimeVisited is assigned directly.
		/// </summary>
		public void Load()
		{
			firstTimeVisited = PlayerPrefs.GetInt(uniqueName + FirstTimeVisitedKey, 0) == 0;
			FirstTimeExitAvailable = PlayerPrefs.GetInt(uniqueName + FirstTimeExitAvailableKey, 0) == 0;
		}
	}
}
