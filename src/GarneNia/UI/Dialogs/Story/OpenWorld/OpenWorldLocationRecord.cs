/*
 * Serializable record holding a single location name, marked for both Unity serialization and
 * data-contract serialization.
 */
using System.Runtime.Serialization;
using UnityEngine;

namespace GarneNia.UI.Dialogs.Story.OpenWorld
{
	[System.Serializable]
	[DataContract]
	public class OpenWorldLocationRecord
	{
		[SerializeField]
		[DataMember]
		private string locationName;

		public string LocationName
		{
			get
			{
				return locationName;
			}
			set
			{
				locationName = value;
			}
		}

		public OpenWorldLocationRecord(string locationName)
		{
			LocationName = locationName;
		}
	}
}
