namespace GallaTor.Objets.Core
{
	#region "Interface IDataEntity"

	/// <summary>
	/// Interface principale pour tous les objets de données. Elle défini les spécifications pour travailler avec des
	/// objets d'entreprise (en général d'applications hébergées).
	/// </summary>
	public interface IDataEntity : IEntity, IReloadableEntity {

		/// <summary>
		/// Suit la persistance des lignes de données. Implémente la persistance manuellement par contre, en placant à vrai à la lecture de
		/// la ligne de la BD.
		/// </summary>
		bool EstPersistant { get; }

		/// <summary>
		/// Donne le statut sur le chargement de l'objet.
		/// </summary>
		bool IsDataLoading { get; }

		/// <summary>
		/// Spécifie qu'un changement de donnée est survenu.
		/// </summary>
		event System.EventHandler DataLoaded;

		/// <summary>
		/// Spécifie qu'un changement de donnée est survenu.
		/// </summary>
		event System.EventHandler DataLoading;

		#region "Gestion de l'affichage dans les contrôles"

		/// <summary>
		/// Tampon de lecture seule pour déclarer des objets dont le DataState est fixé à Unchanged. On peut quand même travailler normalement avec l'objet
		/// seulement la modification entrainer une exception. On veut seulement cela pour ne pas s'embêter avec les boutons ok même s'il y a des changements puisqu'il
		/// ne seront pas persistés à la base de données.
		/// </summary>
		bool IsReadOnly { get; }

		/// <summary>
		/// Propriété utile pour l'affichage du contenu de l'objet dans les contrôles visuels. Le fonctionnement de cette propriété est entièrement personnalisable.
		/// Ce mecanisme est utilisé pour cachée des objets sur le contrôle d'affichage sans avoir à modifier les sources des objets visuels.
		/// </summary>
		bool IsAllowedAffichage { get; }

		#endregion

	}

	#endregion

}
