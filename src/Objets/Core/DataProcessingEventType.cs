namespace GallaTor.Objets.Core {
	/// <summary>
	/// Enumération des types d'événement des traitements sur les données.
	/// </summary>
	public enum DataProcessingEventType {
		/// <summary>
		/// NonDefini is 0, the default. The other members match, one for one, the events of
		/// IDataQueryExecEvents and IDataLoading.
		/// </summary>
		NonDefini,

		/*========*/

		/// <summary>Défini un événement relié à l'éxécution d'une requête à la base de données.</summary>
		BeginExecQuery,
		/// <summary>Défini un événement relié à l'éxécution d'une requête à la base de données.</summary>
		EndExecQuery,
		/// <summary>Défini un événement relié à l'éxécution d'une requête à la base de données.</summary>
		ExecQueryError,

		/*========*/

		/// <summary>Défini un événement relié au débuttage du chargement des données.</summary>
		BeginLoadData,
		/// <summary>Défini un événement relié à l'éxécution d'une étape du chargement des données.</summary>
		DataLoading,
		/// <summary>Défini un événement relié à la fin du chargement des données.</summary>
		EndLoadData,
	}
}
