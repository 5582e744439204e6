using System;

namespace GallaTor.Objets.Core
{
	/// <summary>
	/// Interface pour les entités métier qui peuvent être rechargé depuis la base de données.
	/// </summary>
	public interface IReloadableEntity
	{
		/// <summary>
		/// Recharge depuis la base de données
		/// </summary>
		/// <returns>Vrai si la recharge s'est effectuée avec succès</returns>
		bool Reload();

		/// <summary>
		/// Indicateur de la présence d'un rechargement des données
		/// </summary>
		Boolean IsDataReloading { get; }

		/// <summary>
		/// Événement survenant lors du rechargement.
		/// </summary>
		event EventHandler DataReloading;

		/// <summary>
		/// Événement survenant lors du rechargement.
		/// </summary>
		event EventHandler DataReloaded;
	}
}
