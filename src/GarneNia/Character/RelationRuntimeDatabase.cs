using elbeRo.Database;
using System;
using System.Runtime.Serialization;

namespace GarneNia.Character
{
	/// <summary>
	/// Runtime database for storing all the relations between character
	/// </summary>
	[Serializable]
	[DataContract]
	public class RelationRuntimeDatabase : RuntimeDatabase<RelationRecord>
	{
	}
}
