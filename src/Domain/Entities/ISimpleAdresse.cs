namespace GallaTor.Domain.Entities {
	/// <summary>
	/// Adresse simplifiée, telle que lue dans une base de données légère.
	/// </summary>
	public interface ISimpleAdresse {
		string NomComplet { get; }
		string Adresse1 { get; }
		string Adresse2 { get; }
		string CodePostal { get; }
		string Commune { get; }
		string Telephone1 { get; }
		string Telephone2 { get; }
		string Fax { get; }
		string Mail { get; }
		string NomContact { get; }
	}
}
