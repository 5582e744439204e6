namespace GallaTor.Data {

	/// <summary>
	/// Définition pour le délégué qui permet d'effectuer une validation à partir
	/// d'un code externe.
	/// </summary>
	/// <returns>Vrai si la validation est passée.</returns>
	public delegate bool ExternalCodeValidationFunc ();

}
