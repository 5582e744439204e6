namespace GallaTor.Objets.Core {

	/// <summary>
	/// Définition pour le délégué qui permet de valider une entité à partir
	/// d'un code externe à l'objet lui-même.
	/// </summary>
	/// <returns>Vrai si l'objet en question passe la validation.</returns>
	public delegate bool ExternalEntityValidationFunc ();

}
