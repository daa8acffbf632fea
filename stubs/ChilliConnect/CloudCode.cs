// Stand-in of the ChilliConnect BaaS SDK and server: the cloud scripts the game runs by name.
using System;
using System.Collections.Generic;
using SdkCore;

namespace ChilliConnect
{
	/// <summary>
	/// Runs the game's cloud scripts against the logged-in player. A script that cannot do its work
	/// (an unknown key, a missing parameter, too small a balance) answers a RunScriptError with the
	/// reason and changes nothing.
	/// </summary>
	public sealed class CloudCode
	{
		private const string StoryItem = "STORY_INVENTORY_ITEM";
		private const string EpisodeItem = "EPISODE_INVENTORY_ITEM";
		private const string PremiumChoiceItem = "PREMIUM_CHOICE_INVENTORY_ITEM";

		private readonly ChilliConnectSdk sdk;

		internal CloudCode(ChilliConnectSdk sdk)
		{
			this.sdk = sdk;
		}

		public void RunScript(RunScriptRequestDesc desc, Action<RunScriptRequest, RunScriptResponse> successCallback, Action<RunScriptRequest, RunScriptError> errorCallback)
		{
			ChilliConnectServer.Run(
				() => new RunScriptResponse(this.Run(desc.Key, this.sdk.Player, desc.Params ?? new Dictionary<string, MultiTypeValue>())),
				response => successCallback(new RunScriptRequest(), response),
				error => errorCallback(new RunScriptRequest(), new RunScriptError(error)));
		}

		private MultiTypeValue Run(string script, ServerPlayer player, IDictionary<string, MultiTypeValue> parameters)
		{
			switch (script)
			{
				case "CREATE_PLAYER_STARTING_INVENTORY":
					return CreatePlayerStartingInventory(player, parameters);
				case "UNLOCK_STORY":
					return UnlockStory(player, parameters);
				case "UNLOCK_EPISODE":
					return UnlockEpisode(player, parameters);
				case "LOCK_EPISODE":
					return LockEpisode(player, parameters);
				case "REDEEM_EPISODE_REWARD":
					return RedeemEpisodeReward(player, parameters);
				case "PURCHASE_PREMIUM_CHOICE":
					return PurchasePremiumChoice(player, parameters);
				case "REPLENISH_CURRENCY":
					return ReplenishCurrency(player, parameters);
				case "MODIFY_CURRENCY_REPLENISH_TIME":
					return ModifyCurrencyReplenishTime(player, parameters);
				case "COMPENSATE_PLAYER":
					return CompensatePlayer(player, parameters);
				default:
					throw new InvalidOperationException("Unknown script: " + script + ".");
			}
		}

		/// <summary>
		/// Gives a new player the starting inventory of the game's IP, once.
		/// </summary>
		private static MultiTypeValue CreatePlayerStartingInventory(ServerPlayer player, IDictionary<string, MultiTypeValue> parameters)
		{
			string ipName = Text(parameters, "IPName");
			Dictionary<string, object> startingInventory = ChilliConnectServer.Keyed("StartingInventory", ipName);
			if (startingInventory == null)
			{
				throw new InvalidOperationException("There is no starting inventory for " + ipName + ".");
			}
			if (!player.HasStartingInventory)
			{
				player.Grant(startingInventory);
				player.HasStartingInventory = true;
			}
			return Output(new Dictionary<string, MultiTypeValue> { { "IPName", ipName } });
		}

		private static MultiTypeValue UnlockStory(ServerPlayer player, IDictionary<string, MultiTypeValue> parameters)
		{
			string itemKey = Text(parameters, "StoryItemKey");
			FindByItemKey("SET_METADATA", itemKey);
			if (player.FindItem(StoryItem, itemKey) == null)
			{
				player.AddItem(StoryItem, Output(new Dictionary<string, MultiTypeValue> { { "InstanceKey", itemKey } }));
			}
			return Output(new Dictionary<string, MultiTypeValue> { { "StoryItemKey", itemKey } });
		}

		/// <summary>
		/// Takes the episode's cost in tickets and gives the episode item; an episode owned already
		/// costs nothing.
		/// </summary>
		private static MultiTypeValue UnlockEpisode(ServerPlayer player, IDictionary<string, MultiTypeValue> parameters)
		{
			string itemKey = Text(parameters, "EpisodeItemKey");
			string tickets = Text(parameters, "TicketsCurrencyKey");
			int costs = Param(parameters, "Costs").AsInt();
			FindByItemKey("EPISODE_METADATA", itemKey);
			if (player.FindItem(EpisodeItem, itemKey) == null)
			{
				player.RemoveBalance(tickets, costs);
				player.AddItem(EpisodeItem, Output(new Dictionary<string, MultiTypeValue> { { "InstanceKey", itemKey }, { "RewardRedeemed", false }, { "AdWatched", false } }));
			}
			return Output(new Dictionary<string, MultiTypeValue> { { "EpisodeItemKey", itemKey } });
		}

		private static MultiTypeValue LockEpisode(ServerPlayer player, IDictionary<string, MultiTypeValue> parameters)
		{
			string itemId = Text(parameters, "EpisodeItemID");
			player.Inventory.Remove(player.GetItem(itemId, EpisodeItem));
			return Output(new Dictionary<string, MultiTypeValue> { { "ItemID", itemId } });
		}

		/// <summary>
		/// Gives the reward of a finished episode once.
		/// </summary>
		private static MultiTypeValue RedeemEpisodeReward(ServerPlayer player, IDictionary<string, MultiTypeValue> parameters)
		{
			string itemId = Text(parameters, "EpisodeItemID");
			string gems = Text(parameters, "GemsCurrencyKey");
			int amount = Param(parameters, "RewardAmount").AsInt();
			PlayerInventoryItem item = player.GetItem(itemId, EpisodeItem);
			MultiTypeDictionary instanceData = item.InstanceData.AsDictionary();
			if (instanceData.ContainsKey("RewardRedeemed") && instanceData["RewardRedeemed"].AsBool())
			{
				throw new InvalidOperationException("The reward of episode item " + itemId + " was redeemed already.");
			}
			player.AddBalance(gems, amount);
			player.SetInstanceData(item, "RewardRedeemed", true);
			return Output(new Dictionary<string, MultiTypeValue> { { "EpisodeItemID", itemId } });
		}

		/// <summary>
		/// Takes the choice's gem and ticket costs and gives its item; a choice owned already costs
		/// nothing.
		/// </summary>
		private static MultiTypeValue PurchasePremiumChoice(ServerPlayer player, IDictionary<string, MultiTypeValue> parameters)
		{
			string choice = Text(parameters, "Choice");
			string gems = Text(parameters, "GemCurrencyKey");
			string tickets = Text(parameters, "TicketCurrencyKey");
			Dictionary<string, object> data = Data(ChilliConnectServer.Find("CustomTypes", "Key", choice, "PREMIUM_CHOICE_METADATA"));
			if (data == null)
			{
				throw new InvalidOperationException("Unknown premium choice: " + choice + ".");
			}
			string itemKey = ChilliConnectServer.Text(data, "ItemKey");
			if (player.FindItem(PremiumChoiceItem, itemKey) == null)
			{
				player.Pay(new Dictionary<string, int> { { gems, ChilliConnectServer.Number(data, "Cost", 0) }, { tickets, ChilliConnectServer.Number(data, "TicketCost", 0) } });
				player.AddItem(PremiumChoiceItem, Output(new Dictionary<string, MultiTypeValue> { { "InstanceKey", itemKey } }));
			}
			return Output(new Dictionary<string, MultiTypeValue> { { "Choice", choice } });
		}

		/// <summary>
		/// Gives the currency that has regenerated since the current period began, up to the
		/// currency's cap. Awarded is the amount given and NextRegen the seconds until the next
		/// amount; at the cap the period starts again now.
		/// </summary>
		private static MultiTypeValue ReplenishCurrency(ServerPlayer player, IDictionary<string, MultiTypeValue> parameters)
		{
			string currency = Text(parameters, "Currency");
			Dictionary<string, object> regeneration = player.Regeneration(currency);
			int period = ChilliConnectServer.Number(regeneration, "RegenerationTime", 0);
			int rate = ChilliConnectServer.Number(regeneration, "RegenerationRate", 0);
			int cap = ChilliConnectServer.Number(regeneration, "MaxRegeneration", 0);
			if (period <= 0)
			{
				return Output(new Dictionary<string, MultiTypeValue> { { "Awarded", 0 }, { "NextRegen", 0 } });
			}
			DateTime now = DateTime.UtcNow;
			DateTime start;
			if (!player.RegenerationStarts.TryGetValue(currency, out start))
			{
				start = now;
			}
			int balance = player.GetBalance(currency);
			int awarded = 0;
			if (balance < cap)
			{
				long periods = (long)((now - start).TotalSeconds / period);
				awarded = (int)Math.Min(periods * rate, cap - balance);
				start = start.AddSeconds((double)periods * period);
				player.AddBalance(currency, awarded);
			}
			if (balance + awarded >= cap)
			{
				start = now;
			}
			player.RegenerationStarts[currency] = start;
			return Output(new Dictionary<string, MultiTypeValue> { { "Awarded", awarded }, { "NextRegen", (start.AddSeconds(period) - now).TotalSeconds } });
		}

		/// <summary>
		/// Moves the start of the currency's regeneration period by DeltaSeconds (a negative delta
		/// brings the next amount nearer) and marks the given episode item as having had its ad
		/// watched.
		/// </summary>
		private static MultiTypeValue ModifyCurrencyReplenishTime(ServerPlayer player, IDictionary<string, MultiTypeValue> parameters)
		{
			string currency = Text(parameters, "Currency");
			int deltaSeconds = Param(parameters, "DeltaSeconds").AsInt();
			player.Regeneration(currency);
			if (parameters.ContainsKey("EpisodeItemID"))
			{
				player.SetInstanceData(player.GetItem(Text(parameters, "EpisodeItemID"), EpisodeItem), "AdWatched", true);
			}
			DateTime start;
			if (!player.RegenerationStarts.TryGetValue(currency, out start))
			{
				start = DateTime.UtcNow;
			}
			player.RegenerationStarts[currency] = start.AddSeconds(deltaSeconds);
			return Output(new Dictionary<string, MultiTypeValue> { { "Currency", currency } });
		}

		/// <summary>
		/// Gives the gems and tickets of a compensation code, once per player. The output is the
		/// message shown to the player.
		/// </summary>
		private static MultiTypeValue CompensatePlayer(ServerPlayer player, IDictionary<string, MultiTypeValue> parameters)
		{
			string code = Text(parameters, "Password");
			string gems = Text(parameters, "GemsCurrencyKey");
			string tickets = Text(parameters, "TicketsCurrencyKey");
			Dictionary<string, object> compensation = ChilliConnectServer.Keyed("CompensationCodes", code);
			if (compensation == null)
			{
				return "The code " + code + " is not valid.";
			}
			if (player.RedeemedCodes.Contains(code))
			{
				return "The code " + code + " was used already.";
			}
			int gemsAmount = ChilliConnectServer.Number(compensation, "Gems", 0);
			int ticketsAmount = ChilliConnectServer.Number(compensation, "Tickets", 0);
			player.AddBalance(gems, gemsAmount);
			player.AddBalance(tickets, ticketsAmount);
			player.RedeemedCodes.Add(code);
			return "You received " + gemsAmount + " gems and " + ticketsAmount + " tickets.";
		}

		/// <summary>
		/// The custom definition of a type whose data has the item key; throws when there is none.
		/// </summary>
		private static Dictionary<string, object> FindByItemKey(string customType, string itemKey)
		{
			Dictionary<string, object> definition = ChilliConnectServer.Entries("CustomTypes", customType).Find(entry => ChilliConnectServer.Text(Data(entry), "ItemKey") == itemKey);
			if (definition == null)
			{
				throw new InvalidOperationException("No " + customType + " has the item key " + itemKey + ".");
			}
			return definition;
		}

		private static Dictionary<string, object> Data(Dictionary<string, object> definition)
		{
			object data;
			return definition != null && definition.TryGetValue("Data", out data) ? data as Dictionary<string, object> : null;
		}

		private static MultiTypeValue Param(IDictionary<string, MultiTypeValue> parameters, string name)
		{
			MultiTypeValue value;
			if (!parameters.TryGetValue(name, out value) || value == null)
			{
				throw new InvalidOperationException("The parameter " + name + " is missing.");
			}
			return value;
		}

		private static string Text(IDictionary<string, MultiTypeValue> parameters, string name)
		{
			return Param(parameters, name).AsString();
		}

		private static MultiTypeValue Output(Dictionary<string, MultiTypeValue> values)
		{
			return new MultiTypeValue(new MultiTypeDictionary(values));
		}
	}
}
