/*
 * Declares a read-only full address with contact details; every member is a string getter, so each
 * implementer decides where the values come from.
 */
namespace GallaTor.Domain.Entities {
	/// <summary>
	/// Adresse complète d'un destinataire.
	/// </summary>
	public interface IAdresse {
		string Destinataire1 { get; }
		string Destinataire2 { get; }
		string ComplementAdresse { get; }
		string AdresseVoie { get; }
		string DistributionSpeciale { get; }
		string CodePostal { get; }
		string Commune { get; }
		string Pays { get; }
		string Telephone1 { get; }
		string Telephone2 { get; }
		string Fax { get; }
		string Mail { get; }
		string NomContact { get; }
	}
}
