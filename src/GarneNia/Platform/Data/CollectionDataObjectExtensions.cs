/*
 * Reads the string tags stored under the "Tags" key at the top level of a collection object's
 * dictionary value.
 */
using System.Collections.Generic;
using ChilliConnect;
using SdkCore;

namespace GarneNia.Platform.Data
{
	public static class CollectionDataObjectExtensions
	{
		/// <summary>
		/// Returns a new list, which is empty when the object is null, its value is not a
		/// dictionary, or Tags is missing or not a list. Non-string entries are skipped.
		/// </summary>
		public static List<string> GetTags(this CollectionDataObject collectionDataObject)
		{
			List<string> tags = new List<string> ();

			if (collectionDataObject == null)
			{
				return tags;
			}

			if (!collectionDataObject.Value.IsDictionary ())
			{
				return tags;
			}

			var dictionary = collectionDataObject.Value.AsDictionary ();

			if (dictionary.ContainsKey(EconomyItem.TagsDBKey) && dictionary[EconomyItem.TagsDBKey].IsList()) {

				MultiTypeList innerTags = dictionary [EconomyItem.TagsDBKey].AsList ();

				for (int i = 0; i < innerTags.Count; ++i) {
					if (innerTags [i].IsString ()) {
						tags.Add (innerTags [i].AsString ());
					}
				}
			}

			return tags;
		}
	}
}
