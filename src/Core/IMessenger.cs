using System;

namespace GallaTor.Core {

	/// <summary>
	/// Defines a messenger as is used in MVM Lights toolkit
	/// </summary>
	public interface IMessenger {
		/// <summary>
		/// Callbacks are registered under a message string that NotifyColleagues later names.
		/// </summary>
		void Register (string message, Action callback);
		void Register<T>(string message, Action<T> callback);

		void NotifyColleagues (string message);
		void NotifyColleagues (string message, object parameter);
	}
}
