using System.Collections;
using System.Data;

namespace GallaTor.Objets.Core
{
	/// <summary>
	/// Adds saving and state-aware bulk operations to the data entity collection. The
	/// three-argument Fill extends the two-argument one with validation of each item as it loads.
	/// DeleteAll and DeleteAllSelected only mark items. UntypedChangedItems lists the items a save
	/// has to handle.
	/// </summary>
	public interface IUpdatableDataEntityCollection : IDataEntityCollection, IEntitySaveSupport
	{
		/// <summary>
		/// Remplir avec un DataTable
		/// </summary>
		/// <param name="bClearCollectionBefore">effacer avant de remplir</param>
		/// <param name="bAutoValidateOnElementLoading">laisser à vrai pour que les objets soient validées au fur et à mesure qu'ils sont remplis.</param>
		void Fill(bool bClearCollectionBefore, bool bAutoValidateOnElementLoading, DataTable dTable);

		/// <summary>
		/// valider
		/// </summary>
		bool AutoValidateOnAdding { get; set; }

		#region "--- Propriétés à connaître sur les objets de la collection ---"

		/// <summary>
		/// Marquer tous les objets de la liste comme supprimés
		/// </summary>
		bool DeleteAll ();
		/// <summary>
		/// Marquer tous les objets sélectionnés de la liste comme supprimés
		/// </summary>
		bool DeleteAllSelected ();

		#endregion

		#region "--- Propriétés et méthodes des objets actifs (non-effacés) ---"

		/// <summary>
		/// Série de propriétés qui permettent de "maitriser" le comportement de marquage des objets exclus
		/// de la collection. On veut généralement utiliser ces fonctionnalités pour savoir quelles objets par la suite effacer
		/// dans la base de données.
		/// </summary>
		bool DeleteOnListRemove { get; set; }

		#endregion

		/// <summary>
		/// Retourne une collection des objets modifiées, ajoutées démarquées pour l'étiquette supprimé
		/// </summary>
		ICollection UntypedChangedItems { get; }

		/// <summary>
		/// Vider manuellement la collection des objets effacés (les objets sont définitivement perdus).
		/// </summary>
		void ClearUselessObjects ();

	}
}
