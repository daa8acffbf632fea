using System;
using System.Collections;
using System.Collections.Generic;

using elbeRo.Serialization;


namespace elbeRo.Database
{
	/// <summary>
	/// interface defining a runtime database that is persistant to actions performed at run time. compareble to a savegame
	/// </summary>
	/// <typeparam name="RecordType">Type of the record that holds this runtiem data</typeparam>
	public interface IRuntimeDatabase<RecordType> : IEnumerable<RecordType>, IEnumerable where RecordType : ISerializedUnique
	{
		/// <summary>
		/// adds a record to this database
		/// </summary>
		/// <param name="record">Record.</param>
		bool Add( RecordType record );
	}
}
