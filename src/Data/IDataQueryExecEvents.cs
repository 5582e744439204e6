/*
 * Signals the start, end and failure of query execution, and tells whether a query is running now.
 */
using System;

namespace GallaTor.Data {
	public interface IDataQueryExecEvents : IDataProcessingBasicEvent {
		event EventHandler<BeginExecQueryEventArgs> BeginExecQuery;
		event EventHandler<EndExecQueryEventArgs> EndExecQuery;
		event EventHandler<ExecQueryErrorEventArgs> ExecQueryError;

		bool IsExecutingQuery {
			get;
		}
	}
}
