/*
 * Holds a player's saved state (name, player character record, currency balances, story and
 * character runtime databases, special offers, account details and global parameters) in fields
 * marked for both Unity and DataContract serialization. The constructor fills each saved field
 * with an empty default, then stores the name and builds the character record from it. The
 * deserialization hook repairs the story database and currency map when a loaded record lacks
 * them. Currency lives in one dictionary keyed by the Currency strings, and the Gems and Tickets
 * members all read and write through GetCurrencyBalance and SetCurrencyBalance.
 */
using GarneNia.Character;
using GarneNia.StorySystem;
using elbeRo.Extensions;
using elbeRo.Serialization;
using StoryTime.Characters;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;

namespace GarneNia.Player
{
    /// <summary>
    /// Abstract, so subclasses build it through the protected constructor, and they can add
    /// load-time repair by overriding OnDeserialized().
    /// </summary>
    [Serializable, DataContract]
    public abstract class AbstractPlayerRecord : SerializedUnique, IPlayerRecord
    {
        [SerializeField, DataMember]
        private CharacterRuntimeDatabase characters;

        [SerializeField, DataMember]
        private PlayerCharacterRecord playerCharacterRecord;

        [SerializeField, DataMember]
        private string playerName;

        /// <summary>
        /// Be carefull with this one. It's supposed to *never* be changed manually.
        /// </summary>
        [SerializeField, DataMember]
        private Dictionary<string, int> currencyBalances;

        [SerializeField, DataMember]
        private StoryRuntimeDatabase stories;

        [SerializeField, DataMember]
        private List<SpecialOfferRecord> specialOffers;

        [SerializeField, DataMember]
        private PlayerDetailsRecord playerDetails;

        [SerializeField, DataMember]
        private GlobalParamters globalParameters;

        /// <summary>
        /// Excluded from both serializers, so after a load it stays null until the Player setter
        /// assigns it.
        /// </summary>
        [NonSerialized, IgnoreDataMember]
        private IPlayer player;

        /******************************** PROPERTIES ********************************/

        [IgnoreDataMember]
        public IPlayer Player
        {
            get { return player;  }
            set { player = value; }
        }

        [IgnoreDataMember]
        public CharacterRuntimeDatabase Characters
        {
            get { return characters; }
        }

        [IgnoreDataMember]
        public string PlayerName
        {
            get { return playerName; }
            set { playerName = value; }
        }

        [IgnoreDataMember]
        public int Gems
        {
            // Reads through the dictionary indexer, so it throws KeyNotFoundException if the GEMS
            // key is absent. The constructor seeds the key with 0, and OnDeserialized does so only
            // when the loaded dictionary is null.
            get { return GetCurrencyBalance(GarneNia.Player.Currency.Gems); }
            // Private, so outside code changes Gems only through AddGems, SetGems and
            // TryRemoveGems, which all route to SetCurrencyBalance.
            private set { SetCurrencyBalance(GarneNia.Player.Currency.Gems, value); }
        }

        [IgnoreDataMember]
        public int Tickets
        {
            // Same pattern as Gems, under the TICKETS key.
            get { return GetCurrencyBalance(GarneNia.Player.Currency.Tickets); }
            private set { SetCurrencyBalance(GarneNia.Player.Currency.Tickets, value); }
        }

        [IgnoreDataMember]
        public PlayerCharacterRecord PlayerCharacterRecord
        {
            get { return playerCharacterRecord; }
        }

        [IgnoreDataMember]
        public StoryRuntimeDatabase Stories
        {
            get { return stories; }
        }

        [IgnoreDataMember]
        public string UserName
        {
            // Delegates to playerDetails, which the constructor creates with three empty strings
            // and SetPlayerDetails later replaces.
            get { return playerDetails.UserName; }
        }

        [IgnoreDataMember]
        public string DisplayName
        {
            get { return playerDetails.DisplayName; }
        }

        [IgnoreDataMember]
        public string Email
        {
            get { return playerDetails.Email; }
            // Changes the current details record in place, unlike SetPlayerDetails, which swaps in
            // a new record.
            set { playerDetails.Email = value; }
        }

        [IgnoreDataMember]
        public string Password
        {
            // Not a data member: the value goes through PlayerPrefsManager under the key
            // "Password", so it is not part of the serialized record.
            get { return elbeRo.Platform.PlayerPrefsManager.GetString("Password", string.Empty, null); }
            set { elbeRo.Platform.PlayerPrefsManager.SetString("Password", value, null); }
        }

        public GlobalParamters GlobalParameters
        {
            get { return globalParameters; }
        }

        /***************************** PUBLIC METHODS *******************************/

        protected AbstractPlayerRecord(string playerName, CharacterSettings initialCharacter)
        {
            // Initialize default fields.
            characters = new CharacterRuntimeDatabase();
            // Seeds both known currencies at 0 so the Gems and Tickets getters find their keys.
            currencyBalances = new Dictionary<string, int>()
            {
                { Currency.Gems, 0 },
                { Currency.Tickets, 0 }
            };
            stories = new StoryRuntimeDatabase();
            specialOffers = new List<SpecialOfferRecord>();
            playerDetails = new PlayerDetailsRecord(string.Empty, string.Empty, string.Empty);
            globalParameters = new GlobalParamters();

            // Must be set before SetPlayerCharacter, which names the new character record from
            // PlayerName.
            this.playerName = playerName;

            SetPlayerCharacter(initialCharacter);
        }

        public IPlayerRecord Clone()
        {
            // Delegates to the generic Clone extension and returns the copy typed as the
            // interface.
            return this.Clone<AbstractPlayerRecord>();
        }

        [Obsolete("Currency balance is managed using the BaaS.")]
        public void AddCurrencyBalance(string key, int amount)
        {
            int balance;
            // Only existing keys change, and an unknown key is ignored without adding an entry.
            // For example, GEMS at 5 plus 3 gives 8.
            if (currencyBalances.TryGetValue(key, out balance))
            {
                currencyBalances[key] = balance + amount;
            }
        }

        [Obsolete("Currency balance is managed using the BaaS.")]
        public bool RemoveCurrencyBalance(string key, int amount)
        {
            int balance;
            if (currencyBalances.TryGetValue(key, out balance))
            {
                // Example: with a balance of 10, amount 4 leaves 6 and returns true, while amount
                // 12 returns false and leaves 10. A missing key also returns false.
                if (balance >= amount)
                {
                    currencyBalances[key] = balance - amount;
                    return true;
                }
            }

            return false;
        }

        // IMPORTANT: This method does not exist as part of IPlayerRecord as it should
        // ONLY be called when synchronizing with the BaaS. No gameplay code should call
        // this method ever.
        public void SetCurrencyBalance(string key, int amount)
        {
            // Indexer assignment adds the key if it is absent or overwrites it, so unlike
            // AddCurrencyBalance this can create a new currency key.
            currencyBalances[key] = amount;
        }

        public int GetCurrencyBalance(string key)
        {
            // Throws KeyNotFoundException for a key that was never set. HasEnoughCurrency is the
            // lookup that tolerates unknown keys.
            return currencyBalances[key];
        }

        [Obsolete("Currency balance is managed using the BaaS.")]
        public void AddGems(int gems)
        {
            Gems += gems;
        }

        [Obsolete("Currency balance is managed using the BaaS.")]
        public void SetGems(int gems)
        {
            Gems = gems;
        }

        [Obsolete("Currency balance is managed using the BaaS.")]
        public bool TryRemoveGems(int gems)
        {
            // Example: with Gems at 10, TryRemoveGems(4) leaves 6 and returns true, while
            // TryRemoveGems(12) returns false and changes nothing.
            if (Gems >= gems)
            {
                Gems -= gems;
                return true;
            }

            return false;
        }

        public bool HasEnoughGems(int costs)
        {
            // Goes through the Gems getter, so it throws if the GEMS key is missing rather than
            // returning false.
            return Gems >= costs;
        }

        [Obsolete("Currency balance is managed using the BaaS.")]
        public void AddTickets(int tickets)
        {
            Tickets += tickets;
        }

        [Obsolete("Currency balance is managed using the BaaS.")]
        public void SetTickets(int tickets)
        {
            Tickets = tickets;
        }

        [Obsolete("Currency balance is managed using the BaaS.")]
        public bool TryRemoveTickets(int tickets)
        {
            if (Tickets >= tickets)
            {
                Tickets -= tickets;
                return true;
            }

            return false;
        }

        public bool HasEnoughTickets(int costs)
        {
            return Tickets >= costs;
        }

        public bool HasEnoughCurrency(string key, int costs)
        {
            int balance;
            // Returns false for an unknown key instead of throwing, and true when the balance
            // equals the cost exactly.
            if (currencyBalances.TryGetValue(key, out balance))
            {
                if (balance >= costs)
                {
                    return true;
                }
            }

            return false;
        }

        public void SetPlayerCharacter(CharacterSettings characterSettings)
        {
            // Replaces the current record outright, passing nothing from the previous one. The new
            // record takes its name from PlayerName.
            playerCharacterRecord = new PlayerCharacterRecord(characterSettings);
            playerCharacterRecord.SetName(PlayerName);
        }

        /***************************** EVENT HANDLER *******************************/

        /// <summary>
        /// Called when the Player profile gets deserialised.
        /// Necessary for future updates to avoid null pointer exceptions.
        /// </summary>
        [OnDeserialized]
        void OnDeserialized(StreamingContext streamingContext)
        {
            // The serializer calls this after filling the fields. It forwards to the parameterless
            // overload so subclasses can extend the repair steps.
            OnDeserialized();
        }

        protected virtual void OnDeserialized()
        {
            // A loaded record that lacks this member leaves the field null.
            if (stories == null)
            {
                stories = new StoryRuntimeDatabase();
            }

            if (currencyBalances == null)
            {
                // Rebuilt with both currencies at 0, matching the constructor, so the Gems and
                // Tickets getters do not throw. A loaded dictionary that exists but lacks a key is
                // left as it is.
                currencyBalances = new Dictionary<string, int>();
                currencyBalances[Currency.Gems] = 0;
                currencyBalances[Currency.Tickets] = 0;
            }
        }

        public void SetPlayerName(string playerName)
        {
            this.playerName = playerName;
            // The PlayerName setter changes only the field, while this method also renames the
            // character record so the two stay in step.
            playerCharacterRecord.SetName(playerName);
        }

        /**************************** SPECIAL OFFERS ********************************/

        public bool HasSpecialOffer(string key)
        {
            SpecialOfferRecord record;
            return TryGetSpecialOffer(key, out record);
        }

        public bool IsSpecialOfferExpired(string key)
        {
            SpecialOfferRecord record;
            // A missing offer reports false, the same as an offer that has not expired, so pair
            // this with HasSpecialOffer to tell the two apart.
            if (TryGetSpecialOffer(key, out record))
            {
                return record.IsExpired;
            }

            return false;
        }

        public DateTime GetSpecialOfferExpiration(string key)
        {
            SpecialOfferRecord record;
            if (TryGetSpecialOffer(key, out record))
            {
                return record.Expires;
            }

            // DateTime.MinValue marks a missing offer.
            return DateTime.MinValue;
        }

        public bool AddSpecialOffer(string key, DateTime expires)
        {
            // Keys stay unique in the list: a second add with the same key returns false and keeps
            // the first expiry.
            if (!HasSpecialOffer(key))
            {
                specialOffers.Add(new SpecialOfferRecord(key, expires));
                return true;
            }

            return false;
        }

        public bool RemoveSpecialOffer(string key)
        {
            SpecialOfferRecord record;
            if (TryGetSpecialOffer(key, out record))
            {
                return specialOffers.Remove(record);
            }

            return false;
        }

        public bool TryGetSpecialOffer(string key, out SpecialOfferRecord record)
        {
            record = null;
            for (int i = 0; i < specialOffers.Count; i++)
            {
                // Ordinal string equality, and the first record with the key wins.
                if (specialOffers[i].Key == key)
                {
                    record = specialOffers[i];
                    return true;
                }
            }

            return false;
        }

        public int GetNumberOfSpecialOffers()
        {
            return specialOffers.Count;
        }

        public SpecialOfferRecord GetSpecialAt(int index)
        {
            // Pair with GetNumberOfSpecialOffers when iterating. An index outside 0..Count-1
            // throws ArgumentOutOfRangeException from the list.
            return specialOffers[index];
        }

        public SpecialOfferRecord FindFirstSpecialOffer(Predicate<SpecialOfferRecord> predicate)
        {
            // Delegates to the FindFirstOrDefault extension with the caller's predicate.
            return specialOffers.FindFirstOrDefault(predicate);
        }

        public void RemoveAllSpecialOffers()
        {
            specialOffers.Clear();
        }

        public void SetPlayerDetails(string userName, string displayName, string email)
        {
            // Replaces the whole details record, so all three values are supplied together.
            playerDetails = new PlayerDetailsRecord(userName, displayName, email);
        }
    }

    /// <summary>
    /// The two keys that the constructor and OnDeserialized seed in currencyBalances.
    /// </summary>
    public static class Currency
    {
        public static readonly string Gems    = "GEMS";
        public static readonly string Tickets = "TICKETS";
    }
}
