#region ========== using ==========

#endregion

namespace GallaTor.Model {

	#region "Enumeration ModelDataStates"

	/// <summary>
	/// Enumeration regroupant l'état d'un modèle de données.
	/// </summary>
	[System.Flags]
	public enum ModelDataStates {
		/// <summary>
		/// Each state is its own bit, so flag tests and combinations stay distinct.
		/// </summary>
		None = 0,
		Unchanged = 1,
		Detached = 2,
		Modified = 4,
		Deleted = 8,
	}
	#endregion

}
