/*
 * Pairs a database key and a requirement flag with a converter. ChilliData looks up the key and
 * passes the value here, and subclasses expose the converter's result as Value.
 */
using UnityEngine;
using SdkCore;

namespace GarneNia.Platform.Data
{
	[System.Serializable]
	public abstract class DataAttribute<TValue, TConverter> : IDataAttribute where TConverter : IValueConverter
	{
		public DataAttribute(TConverter converter, string dbKey, DataRequirement required = DataRequirement.kNotRequired)
		{
			this.Converter = converter;
			this.DBKey = dbKey;
			this.Requirement = required;
		}

		#region interfaces and abstraction
		public abstract TValue Value
		{ 
			get; 
		}
		#endregion

		#region implementation
		public string DBKey
		{
			get;
			private set;
		}

		public bool IsRequired
		{
			get
			{
				return this.Requirement == DataRequirement.kRequired;
			}
		}

		private DataRequirement Requirement
		{
			get;
			set;
		}

		protected TConverter Converter
		{
			get;
			private set;
		}

		/// <summary>
		/// A null value fails even for optional attributes. A value of the wrong type fails only
		/// when the attribute is required; an optional one keeps the converter's default and
		/// reports success.
		/// </summary>
		public bool Load (MultiTypeValue value)
		{
			if (value == null)
			{
				return false;
			}

			if (this.Converter.CanConvert (value)) {
				return this.Converter.Convert (value);
			}

			if (this.IsRequired)
			{
				return false;
			}

			return true;
		}
		#endregion
	}
}
