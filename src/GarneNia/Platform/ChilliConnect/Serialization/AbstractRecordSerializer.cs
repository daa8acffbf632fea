/*
 * Obsolete base class for turning a record of type T into a MultiTypeDictionary and back;
 * subclasses supply Serialize and Deserialize, and Dispose does nothing.
 */
using System;
using ChilliConnect;
using SdkCore;
using UnityEngine;

namespace GarneNia.Platform.ChilliConnect.Serialization
{
	/// <summary>
	/// Abstract record serializer.
	/// </summary>
	[Obsolete("Do not use anymore, json is used to serialize player data for chilli connect")]
	public abstract class AbstractRecordSerializer<T> : IDisposable where T : class
	{	
		public abstract MultiTypeDictionary Serialize(T obj);
		
		public abstract void Deserialize(MultiTypeDictionary dictionary, T obj);
		
		public void Dispose()
		{
			
		}
	}
}
