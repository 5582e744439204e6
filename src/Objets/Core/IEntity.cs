using System;

namespace GallaTor.Objets.Core
{
	/// <summary>
	/// Interface de base pour les entités métier (tous les objets du modèle métier qui sont
	/// Databind-able dans une interface utilisateur devrait implementer cette interface).
	/// </summary>
	public interface IEntity {

		/// <summary>
		/// Un identificateur unique pour l'objet. Généré automatiquement à la création par une clé unique (GUID).
		/// </summary>
		String ObjectId { get; }

		/// <summary>
		/// Indique si l'objet est sélectionné.
		/// </summary>
		bool Selected { get; set; }

		/// <summary>
		/// Display text combining the object's type and its identifier.
		/// </summary>
		String LibelleObjectTypeAndId { get; }

		/// <summary>
		/// Propriété pour faire référence à l'objet parent.
		/// </summary>
		Object Parent { get; set; }

		/// <summary>
		/// Le type de l'entité métier (superclasse du type)
		/// </summary>
		String TypeEntiteMetier { get; }

		/// <summary>
		/// Identité de l'entité de données
		/// </summary>
		String IdentiteEntiteMetier { get; }

		/// <summary>
		/// Entité de données
		/// </summary>
		String EntiteMetier { get; }

		/// <summary>
		/// Slot for caller data with no meaning in this contract.
		/// </summary>
		Object Tag { get; set; }


	}

}
