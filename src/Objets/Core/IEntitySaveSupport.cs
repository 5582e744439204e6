using System;

namespace GallaTor.Objets.Core
{

	/// <summary>
	/// Interface permettant de supporter les opérations sauvegarde d'un objet vers la base de données.
	/// </summary>
	public interface IEntitySaveSupport {

		/// <summary>
		/// Événement déclanché juste avant la sauvegarde à la base de données.
		/// </summary>
		event EventHandler<UpdatableDataEntityEventArgs> DataSaving;

		/// <summary>
		/// Événement déclanché juste après la sauvegarde à la base de données.
		/// </summary>
		event EventHandler<UpdatableDataEntityEventArgs> DataSaved;

		/// <summary>
		/// Événement déclanché dans le cas d'une erreur de sauvegarde à la base de donnée. (Ne sera pas compatible avec
		/// l'utilisation de transactions).
		/// </summary>
		event EventHandler<UpdatableDataEntityEventArgs> DataSaveError;


		/// <summary>
		/// Sauvegarder l'objet dans la base de données.
		/// </summary>
		/// <returns>Vrai si la sauvegarde a bien été effectuée. Sinon faux.</returns>
		bool SaveToDatabase ();

		/// <summary>
		/// Indique si l'objet comporte des changements qui n'ont pas été sauvgardés dans la base de données.
		/// </summary>
		bool IsDirty { get; }

		/// <summary>
		/// Propriété pour les Databind à un objet lié visuellement permettant de spécifier la couleur du message affiché
		/// à l'écran lors de la sauvegarde des objets.
		/// </summary>
		bool IsDataSaving {
			// Read-only from outside. Bindings read it to colour the on-screen message while a
			// save runs.
			get;
		}

	}

}
