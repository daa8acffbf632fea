/*
 * Base for objects filled from a MultiTypeDictionary. Subclasses register attributes in their
 * constructors, and Load runs those attributes in registration order before calling the DoLoad
 * hook.
 */
using System.Collections.Generic;
using System.Linq;
using SdkCore;

namespace GarneNia.Platform.Data
{
	[System.Serializable]
	public abstract class ChilliData
	{
		public ChilliData()
		{
			this.Attributes = new List<IDataAttribute>();
		}
			
		#region implementation
		private List<IDataAttribute> Attributes
		{
			get;
			set;
		}

		/// <summary>
		/// Returns false on a null dictionary, a missing required key, or the first attribute whose
		/// Load fails; attributes loaded before that point keep their new values. A missing
		/// optional key leaves that attribute at its default.
		/// </summary>
		public bool Load (MultiTypeDictionary customData)
		{
			if (customData == null)
			{
				return false;
			}


			foreach (IDataAttribute attribute in this.Attributes)
			{
				if (!customData.ContainsKey (attribute.DBKey))
				{
					if (attribute.IsRequired)
					{
                        return false; ;
					}
				} 
				else 
				{
					if (!attribute.Load(customData[attribute.DBKey]))
                    {
                        return false;
					}
				}
			}

			return this.DoLoad (customData);
		}

		protected virtual bool DoLoad(MultiTypeDictionary customData)
		{
			return true;
		}

		protected void AddAttribute (IDataAttribute attribute)
		{
			this.Attributes.Add (attribute);
		}

		protected IDataAttribute GetAttribute (string attributeDBKey)
		{

			return this.Attributes.FirstOrDefault (x => x.DBKey == attributeDBKey);
		}
		#endregion
	}
}
