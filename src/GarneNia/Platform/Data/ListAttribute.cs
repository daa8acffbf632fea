/*
 * Attribute holding a list whose elements are converted one by one with TConverter. The list
 * starts empty and belongs to this attribute's own ListConverter.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GarneNia.Platform.Data
{
	[System.Serializable]
	public class ListAttribute<TValue, TConverter> : DataAttribute<List<TValue>, ListConverter<TValue, TConverter>> where TConverter : ValueConverter<TValue>
	{
		public ListAttribute (string dbKey, DataRequirement required = DataRequirement.kNotRequired) :
			base (new ListConverter<TValue, TConverter> (), dbKey, required)
		{
		}

		public override List<TValue> Value
		{
			get
			{
				return this.Converter.Value;
			}
		}
	}
}
