/*
 * Base player that owns an IPlayerRecord and raises OnCurrencyBalanceChanged with the old and new
 * amount after each currency change it performs. The Record setter and SetRecord keep the record's
 * Player back-reference consistent: they detach the old record and attach the new one. Character
 * operations delegate to the record's character collection.
 */
using System;
using elbeRo;
using StoryTime.Characters;

namespace GarneNia.Player
{
	public abstract class AbstractPlayer :
		IPlayer, StoryTime.Player.IPlayer
	{
		public event Action<IPlayer, string, int, int> OnCurrencyBalanceChanged;

		private IPlayerRecord playerRecord;
		/// <summary>
		/// The setter clears the old record's Player before linking the new one, so a record
		/// replaced here no longer points at this player.
		/// </summary>
		public virtual IPlayerRecord Record
		{
			get
			{
				return playerRecord;
			}
			protected set 
			{
				if (playerRecord != null)
					playerRecord.Player = null;
				playerRecord = value;
				if (playerRecord != null)
					playerRecord.Player = this;
			}
		}
		
		public string Name { get { return this.Record.PlayerName; } }

		/// <summary>
		/// Goes through the field directly, so a record must already be set.
		/// </summary>
		public void AddCharacter (ICharacterRecord characterRecord)
		{
			this.playerRecord.Characters.Add (characterRecord);
		}

		public void RemoveCharacter (ICharacterRecord characterRecord)
		{
			this.playerRecord.Characters.Remove (characterRecord);
		}

		public bool TryGetByCharacterSettings (CharacterSettings characterSettings, out ICharacterRecord characterRecord)
		{
			return playerRecord.Characters.TryGetByCharacterSettings (characterSettings, out characterRecord);
		}

		[Obsolete ("Currency balance is managed using the BaaS.")]
		public void AddCurrencyBalance (string key, int amount)
		{
			// The new value is computed as old plus amount rather than read back; for example, a
			// balance of 10 plus 5 raises (key, 10, 15).
			int oldValue = this.Record.GetCurrencyBalance (key);
			this.Record.AddCurrencyBalance (key, amount);
			this.CallCurrencyBalanceChanged (key, oldValue, oldValue + amount);
		}

		[Obsolete ("Currency balance is managed using the BaaS.")]
		public bool RemoveCurrencyBalance (string key, int amount)
		{
			// The event fires only when the record reports a successful removal, so a failed
			// removal leaves listeners untouched.
			int oldValue = this.Record.GetCurrencyBalance (key);
			bool success = this.Record.RemoveCurrencyBalance(key, amount);
			if (success)
				this.CallCurrencyBalanceChanged (key, oldValue, oldValue - amount);
			return success;
		}

		public void SetCurrencyBalance (string key, int amount)
		{
			int oldValue = this.Record.GetCurrencyBalance (key);
			this.Record.SetCurrencyBalance (key, amount);
			this.CallCurrencyBalanceChanged (key, oldValue, amount);
		}

		[Obsolete ("Currency balance is managed using the BaaS.")]
		public virtual void AddGems (int gems)
		{
			this.Record.AddGems (gems);
			// The old value is derived after the add; for example, Gems of 20 after adding 5
			// reports 15 → 20.
			this.CallCurrencyBalanceChanged (Currency.Gems, this.Record.Gems - gems, this.Record.Gems);
		}

		[Obsolete ("Currency balance is managed using the BaaS.")]
		public virtual void SetGems (int gems)
		{
			int oldValue = this.Record.Gems;
			this.Record.SetGems (gems);
			this.CallCurrencyBalanceChanged (Currency.Gems, oldValue, gems);
		}

		[Obsolete ("Currency balance is managed using the BaaS.")]
		public virtual bool RemoveGems (int gems)
		{
			// The old value is rebuilt as the balance after removal plus the removed amount.
			bool success = this.Record.TryRemoveGems (gems);
			if (success)
				CallCurrencyBalanceChanged (Currency.Gems, this.Record.Gems + gems, this.Record.Gems);
			return success;
		}

		public bool HasEnoughGems (int costs)
		{
			return this.Record.HasEnoughGems (costs);
		}

		/// <summary>
		/// Passes this player as the sender, so one listener can serve several players.
		/// </summary>
		private void CallCurrencyBalanceChanged (string key, int oldValue, int newValue)
		{
			if (OnCurrencyBalanceChanged != null)
				OnCurrencyBalanceChanged (this, key, oldValue, newValue);
		}

		[Obsolete ("Currency balance is managed using the BaaS.")]
		public virtual void AddTickets (int tickets)
		{
			this.Record.AddTickets (tickets);
			this.CallCurrencyBalanceChanged (Currency.Tickets, this.Record.Tickets - tickets, this.Record.Tickets);
		}

		[Obsolete ("Currency balance is managed using the BaaS.")]
		public virtual void SetTickets (int tickets)
		{
			int oldValue = this.Record.Tickets;
			this.Record.SetTickets (tickets);
			this.CallCurrencyBalanceChanged (Currency.Tickets, oldValue, tickets);
		}

		[Obsolete ("Currency balance is managed using the BaaS.")]
		public virtual bool RemoveTickets (int tickets)
		{
			bool success = this.Record.TryRemoveTickets (tickets);
			if (success)
				this.CallCurrencyBalanceChanged(Currency.Tickets, this.Record.Tickets + tickets, this.Record.Tickets);
			return success;
		}

		public bool HasEnoughTickets (int costs)
		{
			return this.Record.HasEnoughTickets (costs);
		}

		public bool HasEnoughCurrency (string key, int costs)
		{
			return this.Record.HasEnoughCurrency (key, costs);
		}

		/// <summary>
		/// Public counterpart of the protected Record setter, with the same detach-then-attach
		/// order.
		/// </summary>
		public void SetRecord (IPlayerRecord record)
		{
			if (playerRecord != null)
				playerRecord.Player = null;
			this.playerRecord = record;
			if (playerRecord != null)
				playerRecord.Player = this;
		}
	}
}
