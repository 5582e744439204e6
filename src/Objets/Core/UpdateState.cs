namespace GallaTor.Objets.Core {
	/// <summary>
	/// Énumération des états de mise à jour d'un objet dans la base de données.
	/// </summary>
	public enum UpdateState {
		/// <summary>
		/// NonDefini is 0, the default of an unset field.
		/// </summary>
		NonDefini
	}
}
