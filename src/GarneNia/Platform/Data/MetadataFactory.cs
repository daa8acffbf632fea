/*
 * Picks a concrete Metadata subclass by tag and loads it from one of three server shapes: a
 * metadata definition, a custom definition, or a collection data object. Each Create overload
 * returns null in three cases: the input is null, no tag matches a registered key, or the new
 * object's Load reports failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarneNia.Platform.Data
{
    public static class MetadataFactory
    {
        /// <summary>
        /// Maps a tag string to a constructor. A definition is handled by the entry whose key
        /// appears among its tags, so a definition with none of these five tags yields no object.
        /// </summary>
        private static Dictionary<string, Func<Metadata>> Factory = new Dictionary<string, Func<Metadata>>
        {
            { "premium_choices", () => new PremiumChoiceMetadata() },
            { "episode", () => new EpisodeMetadata() },
            { "story", () => new StoryMetadata() },
            { "app_data", () => new AppMetadata() },
            { "advertising", () => new AdvertisingMetadata() }
        };

        public static Metadata Create(global::ChilliConnect.MetadataDefinition metadataDefinition)
        {
            if (metadataDefinition == null)
            {
                return null;
            }

            // FirstOrDefault returns the first dictionary entry whose key appears in the
            // definition's tags. Only one entry is used even if several tags match.
            var factoryItem = Factory.FirstOrDefault(x => metadataDefinition.Tags.Contains(x.Key));
            // An unmatched FirstOrDefault returns a default pair with a null key and null factory.
            // Comparing against it detects "no match" before the null delegate would be invoked.
            if (factoryItem.Equals(default(KeyValuePair<string, Func<Metadata>>)))
            {
                return null;
            }

            var item = factoryItem.Value();
            // A freshly built object whose Load fails is discarded, so callers never receive a
            // partly loaded instance.
            return item.Load(metadataDefinition) ? item : null;
        }

        public static Metadata Create(global::ChilliConnect.CustomDefinition customDefinition)
        {
            if (customDefinition == null)
            {
                return null;
            }

            var factoryItem = Factory.FirstOrDefault(x => customDefinition.Tags.Contains(x.Key));
            if (factoryItem.Equals(default(KeyValuePair<string, Func<Metadata>>)))
            {
                return null;
            }

            var item = factoryItem.Value();
            return item.Load(customDefinition) ? item : null;
        }

        public static Metadata Create(global::ChilliConnect.CollectionDataObject collectionMetadata)
        {
            if (collectionMetadata == null)
            {
                return null;
            }

            // Collection data must hold a dictionary value. A null or scalar value is rejected
            // before tags are read.
            if (collectionMetadata.Value == null || !collectionMetadata.Value.IsDictionary())
            {
                return null;
            }

            var tags = collectionMetadata.GetTags();
            var factoryItem = Factory.FirstOrDefault(x => tags.Contains(x.Key));
            if (factoryItem.Equals(default(KeyValuePair<string, Func<Metadata>>)))
            {
                return null;
            }

            var item = factoryItem.Value();
            return item.Load(collectionMetadata) ? item : null;
        }
    }
}
