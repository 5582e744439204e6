using System;
using System.IO.Abstractions;
using System.Reflection;
using System.Runtime.InteropServices;

namespace GallaTor.Config {
	/// <summary>
	/// Informations sur le programme en cours : son dossier, le nom de son assembly d'entrée et
	/// l'architecture du processus.
	/// </summary>
	public sealed class ProgramInfo : IProgramInfo {

		public ProgramInfo() {
			Location = new FileSystem().DirectoryInfo.New(AppContext.BaseDirectory);
			Name = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Name;
			ArchitectureName = RuntimeInformation.ProcessArchitecture.ToString();
		}

		public IDirectoryInfo Location { get; private set; }

		public string Name { get; private set; }

		public string ArchitectureName { get; private set; }
	}
}
