/*
 * Base for metadata entries that can be loaded from a MetadataDefinition, a CustomDefinition or a
 * CollectionDataObject. Each overload sets name, key and tags first, then runs ChilliData.Load on
 * a custom-data dictionary, and returns false when that dictionary is absent. Subclasses give
 * their type tag through TypeTagEnforcer.
 */
using System.Collections.Generic;
using System.Linq;
using ChilliConnect;
using SdkCore;

namespace GarneNia.Platform.Data
{
	[System.Serializable]
	public abstract class Metadata : EconomyItem
	{
		public const string CustomDataDBKey = "CustomData";

        #region interface and abstraction
		protected abstract string TypeTagEnforcer
		{ 
			get; 
		}

        protected Metadata() : base()
        {
            
		}

        #endregion

        #region implementation

		/// <summary>
		/// Name, key and tags stay set even when this returns false for missing custom data.
		/// </summary>
		public bool Load (MetadataDefinition metadataDefinition)
		{
			if (metadataDefinition == null)
			{
				return false;
			}

			this.Initialize (metadataDefinition.Name, metadataDefinition.Key, metadataDefinition.Tags.ToArray ());

			if (metadataDefinition.CustomData != null  && metadataDefinition.CustomData.IsDictionary())
			{
				var dictionary = metadataDefinition.CustomData.AsDictionary ();

				if (dictionary != null) {
					return this.Load (dictionary);
				}
			}

			return false;
		}

		public bool Load (CustomDefinition customDefinition)
		{
			if (customDefinition == null)
			{
				return false;
			}

			this.Initialize (customDefinition.Name, customDefinition.Key, customDefinition.Tags.ToArray ());

			// Here the custom data sits in the definition's Data property rather than CustomData.
			if (customDefinition.Data != null  && customDefinition.Data.IsDictionary())
			{
				var dictionary = customDefinition.Data.AsDictionary ();

				if (dictionary != null) {
					return this.Load (dictionary);
				}
			}

			return false;
		}

		/// <summary>
		/// Expects the collection object's value to be a dictionary shaped like {"Name": ...,
		/// "Key": ..., "Tags": [...], "CustomData": {...}}. Name and key fall back to empty strings
		/// when absent or not strings, and non-string tags are dropped.
		/// </summary>
		public bool Load (CollectionDataObject collectionObject)
		{
			if (collectionObject == null)
			{
				return false;
			}
				
			if (collectionObject.Value != null && collectionObject.Value.IsDictionary()) 
			{
				var dictionary = collectionObject.Value.AsDictionary ();

				if (dictionary != null) 
				{
					string name = string.Empty;
					if (dictionary.ContainsKey(EconomyItem.NameDBKey) && dictionary[EconomyItem.NameDBKey].IsString())
					{
						name = dictionary [EconomyItem.NameDBKey].AsString ();
					}

					string key = string.Empty;
					if (dictionary.ContainsKey(EconomyItem.KeyDBKey) && dictionary[EconomyItem.KeyDBKey].IsString())
					{
						key = dictionary [EconomyItem.KeyDBKey].AsString ();
					}

					List<string> tags = new List<string> ();
					if (dictionary.ContainsKey(EconomyItem.TagsDBKey) && dictionary[EconomyItem.TagsDBKey].IsList()) {

						MultiTypeList innerTags = dictionary [EconomyItem.TagsDBKey].AsList ();

						for (int i = 0; i < innerTags.Count; ++i) {
							if (innerTags [i].IsString ()) {
								tags.Add (innerTags [i].AsString ());
							}
						}
					}

					this.Initialize(name, key, tags.ToArray());

					// Only a dictionary under CustomData is loaded; without one the result is
					// false, after Initialize has already run.
					if (dictionary.ContainsKey(Metadata.CustomDataDBKey) && dictionary[Metadata.CustomDataDBKey].IsDictionary())
					{
						return this.Load (dictionary[Metadata.CustomDataDBKey].AsDictionary ());
					}
				}
			}

			return false;
		}
		#endregion
	}
}
