using System;

namespace GallaTor.Objets.Core
{
	/// <summary>
	/// Adds a tracked DataState, a lock on that state, delete marking and validation to an entity
	/// that can save itself. LockDateStateValue returns a Guid key, and UnlockDataStateValue needs
	/// that same key back to lift the lock. Delete and Undelete toggle the deletion mark and return
	/// whether the state changed. Validate may defer to the external Validator delegate and raises
	/// Validating, then Validated or ValidationFailed.
	/// </summary>
	public interface IUpdatableDataEntity : IDataEntity, IEntitySaveSupport
	{
		/// <summary>
		/// Spécifie qu'un changement de donnée est survenu.
		/// </summary>
		event EventHandler<DataStateChangedEventArgs> DataStateChanged;

		/// <summary>
		/// Le statut des données sur l'objet en question.
		/// </summary>
		DataState DataState { get; }

		/// <summary>
		/// Tampon offrant la possibilité d'empêcher des modifications sur la propriété d'état de l'objet.
		/// </summary>
		/// <returns>Vrai si la propriété d'état de l'objet est verrouillée. False si le verrou a été retiré ou existe déjà.</returns>
		bool DataStateIsLocked { get; }

		/// <summary>
		/// Retourne un objet utilisé comme moyen de vérification en créant le verrou de la propriété d'état de l'objet.
		/// </summary>
		/// <returns>Une clé de vérification du verrou. Conservez cette clé pour enlever le verrou. Sans la clé, retirer
		/// le verrou est impossible.</returns>
		Guid LockDateStateValue();

		/// <summary>
		/// Retire le verrou sur la propriété d'état de l'objet.
		/// </summary>
		/// <param name="lockkey">Une clé de vérification retournée lors de la création du verrou avec LockDataStateValue.</param>
		void UnlockDataStateValue(Guid lockkey);


		#region "Gestion de l'affichage dans les contrôles visuels"

		/// <summary>
		/// Permet d'indiquer si les objets peuvent être ajoutés de manière graphique.
		/// </summary>
		bool IsAllowedAjout { get; }

		/// <summary>
		/// Permet d'indiquer si les objets peuvent être modifiés de manière graphique.
		/// </summary>
		bool IsAllowedModification { get; }

		/// <summary>
		/// Permet d'indiquer si les objets peuvent être effacés de manière graphique.
		/// </summary>
		bool IsAllowedSuppression { get; }

		#endregion

		/// <summary>
		/// Marquer cet objet comme étant supprimé de la base de donnée.
		/// </summary>
		/// <returns>True si la suppression a été enregistrée.</returns>
		bool Delete ();

		/// <summary>
		/// Annuler l'état "marqué comme effacé" sur l'objet en question.
		/// </summary>
		/// <returns>True si l'état a pu être modifié.</returns>
		bool Undelete ();

		#region "--- Système de validation de la conformité des données de l'objet ---"

		/// <summary>
		/// Événement de survenant lors de la validation des données.
		/// </summary>
		event EventHandler<ValidatingEventArgs> Validating;

		/// <summary>
		/// Événement suite à une validation positive des données.
		/// </summary>
		event EventHandler Validated;

		/// <summary>
		/// Événement suite à une validation négative des données.
		/// </summary>
		event EventHandler ValidationFailed;

		/// <summary>
		/// Propriété de références de délégué pour le code externe à l'objet.
		/// </summary>
		ExternalEntityValidationFunc Validator { get; set; }

		/// <summary>
		/// Méthode de validation des données.
		/// </summary>
		/// <returns>True si la conformité est assurée.</returns>
		bool Validate();

		#endregion

	}
}
