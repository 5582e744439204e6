/*
 * Announces the start, progress and end of data loading, and tells whether loading is underway.
 */
using System;

namespace GallaTor.Data {
	public interface IDataLoading : IDataProcessingBasicEvent {
		event EventHandler<BeginLoadDataEventArgs> BeginLoadData;
		event EventHandler<DataLoadingEventArgs> DataLoading;
		event EventHandler<EndLoadDataEventArgs> EndLoadData;

		bool IsDataLoading {
			get;
		}
	}
}
