/*
 * Each transaction is identified by the Guid that BeginTransaction returns; commit and rollback
 * take that Guid, which IsValidTransGuid can check.
 */
using System;
using System.Data;

namespace GallaTor.Data {
	public interface IDatabaseTransaction {

		bool IsTransactionRunning { get; }

		bool IsValidTransGuid (Guid uid);
		Guid BeginTransaction ();
		Guid BeginTransaction (IsolationLevel eLevelIsolation);
		Guid BeginTransaction (IsolationLevel eLevelIsolation, bool bLogger);

		void CommitTransaction (Guid uid);
		void RollbackTransaction (Guid uid);
	}
}
