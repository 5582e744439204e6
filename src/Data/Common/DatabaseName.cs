namespace GallaTor.Data.Common {

	/// <summary>
	/// Enumération des types de base de données supportées par le logiciel EDE.
	/// </summary>
	public enum DatabaseName {
		/// <summary>
		/// NonDefini is 0, the default of an unset field. Misc is pinned to 99, so members added
		/// before it do not shift its value.
		/// </summary>
		NonDefini,

		#region "--- Versions clients lourds ---"

		/// <summary>Client Lourd version SQL Server Express</summary>
		SqlServerEde,

		SqlServerInterService,

		AccessFactEdit,

		SqlServerCompactFactEdit,

		#endregion

		#region "--- Versions clients lourds dont développées dans le monde ---"

		OracleMuse,

		MySqlParoisse,

		Octave,

		#endregion

		Misc = 99,
	}
}
