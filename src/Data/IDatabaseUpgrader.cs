#region ========== using ==========
using GallaTor.UI.Core;

#endregion

namespace GallaTor.Data {

	/// <summary>
	/// Base class to handle database upgrades sample implementations in 
	/// Octave (DbCommandUpgrader_Octave.cs) and Common Scheduler (SchedulerDatabaseUpgrader.cs).
	/// </summary>
	/// <remarks>
	/// Class introduced as a replacement of BaseDbCommandUpgrader providing a similar interface
	/// but as an interface.
	/// </remarks>
	public interface IDatabaseUpgrader : IUserInterfaceEvents {

		string DatabaseUniqueID { get; }

		/// <summary>
		/// The library version is a plain int while the database version is a DBVersion. Each comes
		/// with a Libelle text for display.
		/// </summary>
		int CurrentLibraryVersion { get; }
		string LibelleCurrentLibraryVersion { get; }

		DBVersion CurrentDatabaseVersion { get; }
		string LibelleCurrentDatabaseVersion { get; }

		/// <summary>
		/// NeedUpdate, CanRunUpdate and Action are exposed as separate properties, so callers can
		/// show the state before calling UpdateDatabase.
		/// </summary>
		bool NeedUpdate { get; }

		string Action { get; }

		bool CanRunUpdate { get; }

		string LibelleNeighborDbRequirements { get; }

		string Libelle { get; }

		/// <summary>
		///  Effectue la mise à jour de la base de données
		/// </summary>
		bool UpdateDatabase (bool bTestOnly);

		#region ========== Vérification des modules ==========

		string ModuleCheckOkText { get; }

		string ModuleCheckErrorText { get; }

		/// <summary>
		/// Tells callers whether CheckModules and the two check texts are offered.
		/// </summary>
		bool SupportsModuleCheck { get; }

		bool CheckModules();

		#endregion

	}


}
