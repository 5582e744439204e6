namespace GallaTor.Domain.Authorization {
	/// <summary>
	/// Énumération des types d'authentification d'un utilisateur.
	/// </summary>
	public enum UserAutentificationType {
		/// <summary>Compte local du poste de travail.</summary>
		LocalMachine,
		/// <summary>Compte d'un domaine Windows.</summary>
		WindowsDomain
	}
}
