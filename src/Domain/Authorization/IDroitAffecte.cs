namespace GallaTor.Domain.Authorization {
	/// <summary>
	/// Droit affecté à un utilisateur au travers de l'un de ses profils.
	/// </summary>
	public interface IDroitAffecte {

		/// <summary>
		/// Identifiant unique du droit : [CodeApplication] + CodeTypeDroit.
		/// </summary>
		string TypeDroitUniqueId { get; }

		/// <summary>
		/// Identifiant du droit dans l'application.
		/// </summary>
		string CodeTypeDroit { get; }

		/// <summary>
		/// Application associée à ce droit.
		/// </summary>
		int CodeApplication { get; }

		/// <summary>Accès à la ressource.</summary>
		bool Acces { get; }

		/// <summary>Affichage de la ressource.</summary>
		bool Visualisation { get; }

		/// <summary>Exécution de la ressource.</summary>
		bool Execution { get; }

		/// <summary>Ajout d'éléments dans la ressource.</summary>
		bool Ajout { get; }

		/// <summary>Modification de la ressource.</summary>
		bool Modification { get; }

		/// <summary>Suppression d'éléments de la ressource.</summary>
		bool Suppression { get; }
	}
}
