/*
 * Checks a database server given its name or IP, port and timeout, and exposes the worker and
 * library version.
 */
namespace GallaTor.Data {

	/// <summary>
	/// Interface for the Database Checker
	/// </summary>
	public interface IDatabaseChecker {
		DBWorker DatabaseWorker {
			get;
		}

		int CurrentLibraryVersion {
			get;
		}

		bool CheckDatabase (string sqlServerNameOrIp, int serverPort, int timeOut);
		bool CheckDatabase (string sqlServerNameOrIp, int serverPort, int timeOut, bool isDebugMode);
	}
}
