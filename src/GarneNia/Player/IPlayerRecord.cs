/*
 * Persistent player state: identity and login fields, the character and story databases, global
 * parameters, currency balances and timed special offers. Player is a settable IPlayer reference
 * that links the record back to a player object. The currency methods mirror IPlayer, except that
 * the removals are named TryRemove here and GetCurrencyBalance appears on the record but not on
 * IPlayer. Special offers are keyed by string, carry a DateTime expiry, and can be walked by index
 * with GetNumberOfSpecialOffers and GetSpecialAt.
 */
using System;
using StoryTime.Characters;
using GarneNia.Character;
using GarneNia.StorySystem;

namespace GarneNia.Player
{
	public interface IPlayerRecord
	{
		//--------------------------------------------------------------------------
		//		PROPERTIES
		//--------------------------------------------------------------------------

		string PlayerName { get; }
		CharacterRuntimeDatabase Characters { get; }
		IPlayer Player { get; set; }
		int Gems { get; } 
		int Tickets { get; } 
		PlayerCharacterRecord PlayerCharacterRecord { get; }
		StoryRuntimeDatabase Stories { get; }
		string UserName { get; }
		string DisplayName { get; }
		/// <summary>
		/// On this interface, Email and Password have setters, while UserName and DisplayName
		/// change only through SetPlayerDetails.
		/// </summary>
		string Email { get; set; }
		string Password { get; set; }
		GlobalParamters GlobalParameters { get; }

		//--------------------------------------------------------------------------
		//		PUBLIC METHODS
		//--------------------------------------------------------------------------

		IPlayerRecord Clone();
		[Obsolete("Currency balance is managed using the BaaS.")]
		void AddCurrencyBalance(string key, int amount);
		[Obsolete("Currency balance is managed using the BaaS.")]
		bool RemoveCurrencyBalance(string key, int amount);
		void SetCurrencyBalance(string key, int amount);
		int GetCurrencyBalance(string key);
		[Obsolete("Currency balance is managed using the BaaS.")]
		void AddGems(int gems);
		[Obsolete("Currency balance is managed using the BaaS.")]
		void SetGems(int gems);
		[Obsolete("Currency balance is managed using the BaaS.")]
		bool TryRemoveGems(int gems);
		bool HasEnoughGems(int costs);
		[Obsolete("Currency balance is managed using the BaaS.")]
		void AddTickets(int tickets);
		[Obsolete("Currency balance is managed using the BaaS.")]
		void SetTickets(int tickets);
		[Obsolete("Currency balance is managed using the BaaS.")]
		bool TryRemoveTickets(int tickets);
		bool HasEnoughCurrency(string key, int costs);

		bool HasEnoughTickets(int costs);
		void SetPlayerName(string playerName);
		void SetPlayerCharacter(CharacterSettings character);

		// ~~~~ Special Offers ~~~~

		bool HasSpecialOffer(string key);
		/// <summary>
		/// Presence and expiry are separate queries on the same key, so callers that need a live
		/// offer test both HasSpecialOffer and IsSpecialOfferExpired.
		/// </summary>
		bool IsSpecialOfferExpired(string key);
		DateTime GetSpecialOfferExpiration(string key);
		bool AddSpecialOffer(string key, DateTime expires);
		bool RemoveSpecialOffer(string key);
		int GetNumberOfSpecialOffers();
		SpecialOfferRecord GetSpecialAt(int index);
		/// <summary>
		/// TryGetSpecialOffer follows the Try pattern: it returns a bool and puts the record in the
		/// out parameter. FindFirstSpecialOffer matches by Predicate instead of by key.
		/// </summary>
		bool TryGetSpecialOffer(string key, out SpecialOfferRecord record);
		SpecialOfferRecord FindFirstSpecialOffer(Predicate<SpecialOfferRecord> predicate);
		void RemoveAllSpecialOffers();
		/// <summary>
		/// Sets userName, displayName and email together in one call.
		/// </summary>
		void SetPlayerDetails(string userName, string displayName, string email);

	}
}
