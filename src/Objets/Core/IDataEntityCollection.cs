using System;
using System.Data;
using GallaTor.Data;

namespace GallaTor.Objets.Core
{
	/// <summary>
	/// Adds loading from a DataTable, a full reload and a lookup by database key to the entity
	/// collection. The key lookup returns -1 when nothing matches, like FindObjectIndexByGuid does
	/// for ObjectId.
	/// </summary>
	public interface IDataEntityCollection : IEntityCollection, IDataLoading, IDataProcessingBasicEvent, IDataQueryExecEvents {

		/// <summary>
		/// Fill the collection with the specified data table.
		/// </summary>
		/// <param name="bClearCollectionBefore">first clear the full collection</param>
		/// <param name="dTable">the data table that contains the data</param>
		void Fill(bool bClearCollectionBefore, DataTable dTable);

		/// <summary>
		/// Reload all the items of the collection. The collection can be filledt with
		/// IDataEntityCollection.Fill(…) method or with code
		/// </summary>
		/// <returns>true if the collection is valid</returns>
		bool ReloadAll ();

		/// <summary>
		/// Find an object object by its primary key (int).
		/// </summary>
		/// <param name="primaryKey">The position</param>
		/// <returns>the index of the found object or -1 if object not found</returns>
		int FindObjectIndexByDatabasePrimaryKey(Object primaryKey);
	}

}
