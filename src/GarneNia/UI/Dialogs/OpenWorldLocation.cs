/*
 * Runs one selectable location on the open-world screen. It shows cost badges, a required badge
 * and character thumbnails from a configuration, and it runs the pay-then-travel flow when the
 * player picks the location. OpenWorldView sets OpenWorldNode and then calls Initialize.
 * TryTravelToLocation checks ownership and balances, sends a purchase request and may play an ad;
 * Travel then records the visit in the node's StoryRecord and starts the story there. Visited
 * state lives in that record, so the badges and thumbnails stay hidden once the location has been
 * entered, and ResetLocation undoes Initialize when the view closes.
 */
using System.Collections.Generic;
using elbeRo.AssetVerifier.Attributes;
using GarneNia.Debugging;
using GarneNia.Platform;
using GarneNia.Platform.Ads;
using GarneNia.Platform.BaaS.Requests;
using GarneNia.Platform.Data;
using GarneNia.Player;
using GarneNia.StorySystem;
using GarneNia.StorySystem.Nodes;
using StoryTime.Characters;
using elbeRo.General;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;

namespace GarneNia.UI.Dialogs
{
	[AddComponentMenu("GarneNia/Open World/Open World: Location")]
	public class OpenWorldLocation : CachedMonoBehaviour
	{
		[SerializeField] [VerifyNotNull]
		private GameObject thumbnailPrefab;

		[SerializeField] [VerifyNotNull]
		private GameObject ticketsGameObject;

		[SerializeField] [VerifyNotNull]
		private Text ticketsText;

		[SerializeField] [VerifyNotNull]
		private GameObject gemsGameObject;

		[SerializeField] [VerifyNotNull]
		private Text gemsText;

		[SerializeField] [VerifyNotNull]
		private GameObject adGameObject;

		[SerializeField] [VerifyNotNull]
		private GameObject requiredGameObject;

		[SerializeField]
		private string locationName = string.Empty;

		public GameObject ThumbnailPrefab
		{
			get
			{
				return thumbnailPrefab;
			}
		}

		public GameObject TicketsGameObject
		{
			get
			{
				return ticketsGameObject;
			}
		}

		public Text TicketsText
		{
			get
			{
				return ticketsText;
			}
		}

		public GameObject GemsGameObject
		{
			get
			{
				return gemsGameObject;
			}
		}

		public Text GemsText
		{
			get
			{
				return gemsText;
			}
		}

		public GameObject AdGameObject
		{
			get
			{
				return adGameObject;
			}
		}

		public GameObject RequiredGameObject
		{
			get
			{
				return requiredGameObject;
			}
		}

		public bool IsRequired
		{
			get;
			private set;
		}

		/// <summary>
		/// Returns false while no node is assigned, for example after ResetLocation. Otherwise it
		/// reads the visit list in the node's runtime record, so it becomes true once Travel has
		/// run.
		/// </summary>
		public bool IsVisited
		{
			get
			{
				return OpenWorldNode == null ? false : ((OpenWorldNode.Runtime.Record as StoryRecord).HasVisitedLocation(LocationName));
			}
		}

		public string LocationName
		{
			get
			{
				return locationName;
			}
			set
			{
				locationName = value;
			}
		}

		public string LocationMetadataKey
		{
			get;
			private set;
		}

		public OpenWorldNode OpenWorldNode
		{
			get;
			set;
		}

		protected List<GameObject> Thumbnails
		{
			get;
			private set;
		}

		public int ThumbnailsCount
		{
			get
			{
				return Thumbnails == null ? 0 : Thumbnails.Count;
			}
		}

		public OpenWorldLocation()
		{
			LocationMetadataKey = string.Empty;
			Thumbnails = new List<GameObject>();
		}

		/// <summary>
		/// A null configuration clears the list and leaves every badge as it was. OpenWorldNode
		/// must be set before this call because the visit check dereferences it.
		/// </summary>
		public void Initialize(OpenWorldLocationConfiguration configuration)
		{
			Thumbnails.Clear();

			if (configuration == null)
			{
				return;
			}

			IsRequired = configuration.IsRequired;
			LocationMetadataKey = configuration.MetadataKey;
			bool hasVisitedLocation = (OpenWorldNode.Runtime.Record as StoryRecord).HasVisitedLocation(LocationName);
			PremiumChoiceMetadata premiumLocationCost = EconomySettings.Instance.GetMetadata<PremiumChoiceMetadata>(LocationMetadataKey);
			// The badges are touched only when the key resolves to cost metadata, and each shows
			// only for an unvisited location. For example, TicketCost 0 and GemCost 5 shows the
			// gem badge but not the ticket badge. The cost texts are written even when their
			// badges are hidden.
			if (premiumLocationCost != null)
			{
				if (ticketsGameObject != null)
				{
					ticketsGameObject.SetActive(!hasVisitedLocation && premiumLocationCost.TicketCost > 0);
				}

				if (ticketsText != null)
				{
					ticketsText.text = premiumLocationCost.TicketCost.ToString();
				}

				if (gemsGameObject != null)
				{
					gemsGameObject.SetActive(!hasVisitedLocation && premiumLocationCost.GemCost > 0);
				}

				if (gemsText != null)
				{
					gemsText.text = premiumLocationCost.GemCost.ToString();
				}

				if (adGameObject != null)
				{
					adGameObject.SetActive(!hasVisitedLocation && premiumLocationCost.WatchAdToUnlock);
				}

				if (requiredGameObject != null)
				{
					requiredGameObject.SetActive(!hasVisitedLocation && IsRequired);
				}
			}

			// Thumbnails are created only before the first visit, one per present character, and
			// each one is given a reference back to this location.
			if (!hasVisitedLocation)
			{
				foreach (CharacterSettings characterSettings in configuration.PresentCharacters)
				{
					GameObject go = Instantiate(thumbnailPrefab, transform);
					OpenWorldCharacterThumbnail thumbnail = go.GetComponent<OpenWorldCharacterThumbnail>();
					thumbnail.OpenWorldLocation = this;
					thumbnail.Initialize(characterSettings);
					Thumbnails.Add(thumbnail.gameObject);
				}

				if (ticketsGameObject != null)
				{
					// Moves the ticket badge's parent to the end of its siblings, so it comes
					// after the thumbnails that were just parented to this transform.
					ticketsGameObject.transform.parent.SetAsLastSibling();
				}
			}
		}

		/// <summary>
		/// Owning the location's inventory item skips payment entirely. Without cost metadata, a
		/// debug build travels for free, while other builds reach the generic error below because
		/// both balance flags stay true. A ticket shortage is reported before a gem shortage.
		/// </summary>
		public void TryTravelToLocation()
		{
			PremiumChoiceMetadata premiumLocationCost = EconomySettings.Instance.GetMetadata<PremiumChoiceMetadata>(LocationMetadataKey);

			bool hasTickets = true;
			bool hasGems = true;
			bool needsAd = false;
			if (premiumLocationCost != null)
			{
				if (EconomySettings.Instance.GetPlayerInventoryItem<PremiumChoicePlayerInventoryItem>(premiumLocationCost.ItemKey) != null)
				{
					Travel();
					return;
				}

				hasTickets = LocalPlayer.Instance.HasEnoughTickets(premiumLocationCost.TicketCost);
				hasGems = LocalPlayer.Instance.HasEnoughGems(premiumLocationCost.GemCost);
				needsAd = premiumLocationCost.WatchAdToUnlock;
			}
			else if (FDebug.IsDebugBuild)
			{
				Travel();
				return;
			}

			if (!hasTickets)
			{
				MessageUtility.ShowNotEnoughTicketsMessage();
			}
			else if (!hasGems)
			{
				MessageUtility.ShowNotEnoughGemsMessage();
			}
			else
			{
				if (premiumLocationCost != null)
				{
					// Travel happens only after the purchase request succeeds. When an ad is
					// required, travel follows the ad, and the ad callback travels whatever its
					// result.
					RequestManager.SendRequest(new PurchasePremiumChoiceRequest(LocalPlayer.Instance, premiumLocationCost), (request) =>
					{
						if (request.HasError)
						{
							MessageUtility.ShowGenericBaaSError();
						}
						else
						{
							if (needsAd)
							{
								AdsManager.ShowUnityAd(result => Travel(), "openVilla", AdPlayType.kPlayOnlyIfPlayerHasAds);
							}
							else
							{
								Travel();
							}
						}
					});
				}
				else 
				{
					MessageUtility.ShowGenericBaaSError();
				}
			}
		}

		/// <summary>
		/// Records the visit before starting the story, so IsVisited is already true the next time
		/// this location is initialized. Does nothing when no node is assigned.
		/// </summary>
		public void Travel()
		{
			if (OpenWorldNode != null)
			{
				(OpenWorldNode.Runtime.Record as StoryRecord).AddVisitedLocation(LocationName);
				OpenWorldNode.StartStoryAtLocation(this);
			}
		}

		/// <summary>
		/// Undoes Initialize: it clears the node so IsVisited reads false, destroys the thumbnails
		/// and hides all four badges.
		/// </summary>
		public void ResetLocation()
		{
			IsRequired = false;
			OpenWorldNode = null;
			DestroyAllThumbnails();

			if (ticketsGameObject != null)
			{
				ticketsGameObject.SetActive(false);
			}
			if (gemsGameObject != null)
			{
				gemsGameObject.SetActive(false);
			}
			if (adGameObject != null)
			{
				adGameObject.SetActive(false);
			}
			if (requiredGameObject != null)
			{
				requiredGameObject.SetActive(false);
			}
		}

		public void DestroyAllThumbnails()
		{
			for (int i = 0; i < Thumbnails.Count; i++)
			{
				Destroy(Thumbnails[i]);
			}

			Thumbnails.Clear();
		}
	}
}
