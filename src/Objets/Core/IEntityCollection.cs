using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.Serialization;

using GallaTor.Data;

namespace GallaTor.Objets.Core
{
	/// <summary>
	/// A binding list with loading events, serialization and property-change notification. The
	/// Untyped members expose items as ICollection or Object, so code can work with the list
	/// without knowing ItemType. Lookups by Guid return -1 for a missing index.
	/// UntypedUpdateElement adds the element when its GUID ID is absent and replaces the match when
	/// it is present.
	/// </summary>
	public interface IEntityCollection : IBindingList, IDataLoading, IDataProcessingBasicEvent, ISerializable, INotifyPropertyChanged, INotifyPropertyChanging {

		/// <summary>
		/// Items taken out of the list. ClearUselessObjects on the updatable collection empties
		/// this set for good.
		/// </summary>
		ICollection UntypedRemovedItems { get; }

		/// <summary>
		/// Pouvoir travailler avec des collections non typées
		/// </summary>
		ICollection UntypedSelectedItems { get; }

		/// <summary>
		/// Indique si la collection est en lecture seule. Toute modification devrait entrainer une exception.
		/// </summary>
		bool LectureSeule { get; set; }

		#region "--- Propriétés de typage des objets ---"

		/// <summary>Le type principal de l'objet contenu dans la liste.</summary>
		Type ItemType { get; }

		#endregion

		#region "--- Méthodes de recherche d'objets ---"

		/// <summary>
		/// Rechercher un objet par son identifiant Guid.
		/// </summary>
		/// <param name="sId">Identifiant Guid de l'objet recherché.</param>
		/// <returns>L'objet recherché.</returns>
		Object UntypedFindObjectByGuid(String sId, bool bGetCopy);

		/// <summary>
		/// Rechercher un index d'objet par son identifiant Guid.
		/// </summary>
		/// <param name="sId">Identifiant Guid de l'objet recherché.</param>
		/// <returns>L'index de l'objet recherché ou -1.</returns>
		int FindObjectIndexByGuid(String sId);

		#endregion

		#region "--- Méthodes de travail des objets sélectionnés ---"

		#region "Compte"

		/// <summary>Le nombre d'éléments sélectionnés.</summary>
		int NombreTotalSelectionne { get; }

		#endregion

		#region "SelectAll / SelectOne"

		/// <summary>
		/// Marquer tous les objets de la liste comme sélectionnés
		/// </summary>
		void SelectAll ();

		/// <summary>
		/// Marquer tous les objets de la liste comme sélectionnés
		/// </summary>
		/// <param name="bLockListChangedEvent">True pour bloquer le déclenchement de l'événement ListChange</param>
		void SelectAll (bool bLockListChangedEvent);

		/// <summary>
		/// Marquer tous les objets de la liste comme non-sélectionnés
		/// </summary>
		void SelectNone ();

		/// <summary>
		/// Marquer tous les objets de la liste comme non-sélectionnés
		/// </summary>
		/// <param name="bLockListChangedEvent">True pour bloquer le déclenchement de l'événement ListChange</param>
		void SelectNone (bool bLockListChangedEvent);
		#endregion

		#endregion

		#region "--- Méthodes utilitaires ---"

		#region "UntypedUpdateElement"

		/// <summary>
		/// Effectuer une mise à jour d'objet dans la collection, sans spécifier si
		/// on veut ajouter ou modifier (l'action est identifiée automatiquement sur le
		/// GUID ID).
		///
		/// Si le GUID ID n'existe pas, l'élément est ajouté à la collection.
		/// Si le GUID ID existe déjà, l'élément correspondant dans la collection au même
		/// GUID ID est remplacé.
		/// </summary>
		/// <param name="element">Un élément valide de la collection à ajouter / modifier</param>
		/// <param name="action">L'action à réaliser sur l'objet</param>
		void UntypedUpdateElement(Object element, ActionRealiseSurObjet action);

		#endregion


		#region "--- Propriétés et méthodes des objets actifs ---"

		/// <summary>
		/// Retourne une collection des objets actifs. Un objet actif est un objet qui n'est pas marqué pour
		/// effacement dans la base de données.
		/// </summary>
		ICollection UntypedActiveItems { get; }

		#endregion

		#endregion

		/// <summary>
		/// Slot for caller data with no meaning in this contract.
		/// </summary>
		Object Tag { get; set; }

	}

}
