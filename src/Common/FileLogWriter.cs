using System.Diagnostics.CodeAnalysis;
using System.IO.Abstractions;
using GallaTor.Config;
using GallaTor.Wrappers;

namespace GallaTor.Common {
	/// <summary>
	/// Utility class to log messages via a StreamWriter file using file API.
	/// </summary>
	/// <remarks>
	/// Dependencies hidden in static methods can be difficult to track and test.
	/// </remarks>
	[ExcludeFromCodeCoverage(Justification = "Couverture non nécessaire : la logique à tester se trouve dans la classe BaseLogWriter")]
	public class FileLogWriter : BaseLogWriter {

		#region "Constantes et variables privées"

		/// <summary>
		/// Uses the real disk through System.IO.Abstractions. Tests can subclass BaseLogWriter with
		/// another file system instead.
		/// </summary>
		private readonly IFileSystem _fileSystem;

		#endregion

		#region "Constructeurs"
		public FileLogWriter(bool autoArchiver) : base (autoArchiver) {
			_fileSystem = new FileSystem();
		}
		#endregion

		#region "Requêtes abstraites pour les sous-classes"

		/// <summary>
		/// Each request returns a new instance. BaseLogWriter asks for the clock and the writer on
		/// every write, but asks for program and machine info only once.
		/// </summary>
		protected override IDateTime RequestDateTime() {
			return new DateTimeProvider();
		}

		protected override IDirectoryInfo RequestDirectoryInfo(string path) {
			return _fileSystem.DirectoryInfo.New(path);
		}

		protected override IFileInfo RequestFileInfo(string fileName) {
			return _fileSystem.FileInfo.New(fileName);
		}

		protected override IMachineInfo RequestMachineInfo() {
			return new MachineInfo();
		}

		protected override IProgramInfo RequestProgramInfo() {
			return new ProgramInfo();
		}

		protected override IStreamWriter RequestStreamWriter() {
			return new StreamWriterProvider ();
		}
		#endregion

	}
}
