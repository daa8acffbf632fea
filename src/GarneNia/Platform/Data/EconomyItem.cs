/*
 * Base for ChilliConnect economy entries, adding a name, key and tag list to ChilliData's
 * attribute loading; the subclasses' Load overloads fill these through Initialize.
 */
using System.Collections.Generic;

namespace GarneNia.Platform.Data
{
	[System.Serializable]
	public abstract class EconomyItem : ChilliData {
		public const string NameDBKey = "Name";
		public const string KeyDBKey = "Key";
		public const string TagsDBKey = "Tags";

		public EconomyItem()
		{
			this.Name = string.Empty;
			this.Key = string.Empty;
			this.Tags = new List<string> ();
		}

		public string Name
		{
			get;
			private set;
		}

		public string Key
		{
			get;
			private set;
		}

		private List<string> Tags
		{
			get;
			set;
		}

		public int TagCount
		{
			get
			{
				return this.Tags.Count;
			}
		}

		/// <summary>
		/// Overwrites name and key but appends tags to the existing list. HasTag is an exact,
		/// case-sensitive match.
		/// </summary>
		protected void Initialize(string name, string key, params string[] tags)
		{
			this.Name = name;
			this.Key = key;

			this.Tags.AddRange (tags);
		}

		public bool HasTag(string tagName)
		{
			return this.Tags.Contains (tagName);
		}
	}
}
