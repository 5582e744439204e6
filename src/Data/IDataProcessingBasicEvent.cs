/*
 * Shared processing event, inherited by the loading and query-execution interfaces.
 */
using System;

namespace GallaTor.Data {
	public interface IDataProcessingBasicEvent {
		event EventHandler<DataProcessingEventArgs> DataProcessingEventOccured;
	}
}
