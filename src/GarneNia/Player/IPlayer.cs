/*
 * Game-side player contract built on StoryTime.Player.IPlayer. It exposes an IPlayerRecord, which
 * SetRecord can replace, and adds string-keyed currency operations plus gem and ticket shortcuts.
 * AddGems, SetGems, RemoveGems, their ticket counterparts, and the keyed Add and Remove carry
 * Obsolete, so any use draws a warning at build time. SetCurrencyBalance and the HasEnough checks
 * are not marked Obsolete.
 */
using System;
using StoryTime.Player;

namespace GarneNia.Player
{
	/// <summary>
	/// The base name is written in full because, inside GarneNia.Player, a bare IPlayer would
	/// resolve to this interface itself.
	/// </summary>
	public interface IPlayer : StoryTime.Player.IPlayer
	{
		//--------------------------------------------------------------------------
		//		EVENTS
		//--------------------------------------------------------------------------

		event Action<IPlayer, string, int, int> OnCurrencyBalanceChanged;

		//--------------------------------------------------------------------------
		//		PROPERTIES
		//--------------------------------------------------------------------------

		IPlayerRecord Record { get; }

		//--------------------------------------------------------------------------
		//		PUBLIC METHODS
		//--------------------------------------------------------------------------

		[Obsolete("Currency balance is managed using the BaaS.")]
		void AddCurrencyBalance(string key, int amount);
		[Obsolete("Currency balance is managed using the BaaS.")]
		bool RemoveCurrencyBalance(string key, int amount);
		void SetCurrencyBalance(string key, int amount);
		[Obsolete("Currency balance is managed using the BaaS.")]
		void AddGems(int gems);
		[Obsolete("Currency balance is managed using the BaaS.")]
		void SetGems(int gems);
		[Obsolete("Currency balance is managed using the BaaS.")]
		bool RemoveGems(int gems);
		bool HasEnoughGems(int costs);
		[Obsolete("Currency balance is managed using the BaaS.")]
		void AddTickets(int tickets);
		[Obsolete("Currency balance is managed using the BaaS.")]
		void SetTickets(int tickets);
		[Obsolete("Currency balance is managed using the BaaS.")]
		bool RemoveTickets(int tickets);
		bool HasEnoughTickets(int costs);
		bool HasEnoughCurrency(string key, int costs);
		/// <summary>
		/// SetRecord replaces the IPlayerRecord that the Record property returns.
		/// </summary>
		void SetRecord(IPlayerRecord record);
	}
}
