/*
 * Maps a SpecialOfferRecord to a two-entry MultiTypeDictionary and back, storing the offer key as
 * a string and the expiry as a long; marked obsolete in favour of JSON.
 */
using System;
using SdkCore;
using GarneNia.Player;

namespace GarneNia.Platform.ChilliConnect.Serialization
{
    [Obsolete("Do not use anymore, json is used to serialize player data for chilli connect")]
    public class SpecialOfferRecordSerializer : AbstractRecordSerializer <SpecialOfferRecord>
    {
        private const string itemKey = "KEY";
        private const string expiresKey = "EXPIRES";

        public SpecialOfferRecordSerializer() : base()
        {
        }

        public override MultiTypeDictionary Serialize (SpecialOfferRecord record)
        {
            MultiTypeDictionaryBuilder specialOfferDictionaryBuilder = new MultiTypeDictionaryBuilder();
            specialOfferDictionaryBuilder.Add(itemKey, record.Key);
            // ToBinary packs the DateTime, including its Kind, into a long so that FromBinary in
            // Deserialize rebuilds the same value.
            specialOfferDictionaryBuilder.Add(expiresKey, record.Expires.ToBinary ());
            return specialOfferDictionaryBuilder.Build();
        }

        public override void Deserialize(MultiTypeDictionary dictionary, SpecialOfferRecord record)
        {
            // Fills the passed record in place rather than creating a new one.
            long time = dictionary.GetLong(expiresKey);
            record.Expires = DateTime.FromBinary (time);
            record.Key = dictionary.GetString(itemKey);
        }
    }
}
