/*
 * Tests for Adresse cover several behaviours: trimming of entered values, how the formatted
 * address blocks are built line by line, phone number formatting, comparison of two addresses, and
 * copying from the IAdresse and ISimpleAdresse interfaces. Each test builds its own Adresse,
 * either through the Set methods or through the thirteen-argument constructor. It then checks the
 * formatted properties against strings joined with NL.
 */
using GallaTor.Domain.Entities;
using GallaTor.Objets.Core;
using Xunit;

namespace GallaTor.Tests;

public class AdresseTests
{
    /// <summary>
    /// Expected blocks are joined with Environment.NewLine, so the assertions hold whatever line
    /// ending the platform uses.
    /// </summary>
    private static readonly string NL = Environment.NewLine;

    /// <summary>
    /// Minimal ISimpleAdresse whose init-only properties default to empty strings, so the
    /// construction test sets only the fields it checks and Telephone2 stays empty.
    /// </summary>
    private sealed class AdresseSimple : ISimpleAdresse
    {
        public string NomComplet { get; init; } = "";
        public string Adresse1 { get; init; } = "";
        public string Adresse2 { get; init; } = "";
        public string CodePostal { get; init; } = "";
        public string Commune { get; init; } = "";
        public string Telephone1 { get; init; } = "";
        public string Telephone2 { get; init; } = "";
        public string Fax { get; init; } = "";
        public string Mail { get; init; } = "";
        public string NomContact { get; init; } = "";
    }

    [Fact]
    public void AdresseSaisieParSet_DonneLeBlocCompletAvecPaysTelEtFax()
    {
        var adr = new Adresse();
        // The surrounding spaces here and on " FRANCE " must be trimmed, as the Destinataire1
        // assertion and the FRANCE line of the block show.
        adr.SetDestinataire1("  M. Jean Dupont ");
        adr.SetDestinataire2("Service achats");
        adr.SetComplementAdresse("Bâtiment B");
        adr.SetAdresseVoie("12 rue des Lilas");
        adr.SetDistributionSpeciale("BP 45");
        adr.SetCodePostal("75010");
        adr.SetCommune("PARIS");
        adr.SetPays(" FRANCE ");
        adr.SetTelephone1("0102030405");
        // Already dotted, so it passes through unchanged, while 0102030405 gets a dot inserted
        // between each pair of digits.
        adr.SetTelephone2("06.07.08.09.10");
        adr.SetFax("0111223344");

        Assert.Equal("M. Jean Dupont", adr.Destinataire1);
        // Expected order: both recipients, complement, street, special distribution, then postal
        // code and commune on one line with a space between them, country, both phones joined by
        // two spaces, a dash and two spaces, then the fax line.
        Assert.Equal(
            "M. Jean Dupont" + NL + "Service achats" + NL + "Bâtiment B" + NL + "12 rue des Lilas" + NL + "BP 45" + NL
            + "75010 PARIS" + NL + "FRANCE" + NL
            + "Tel : 01.02.03.04.05  -  06.07.08.09.10" + NL + "Fax : 01.11.22.33.44",
            adr.AdresseCompleteAvecPaysTelFaxFormatted);
    }

    [Fact]
    public void BlocsFormattes_SautentLesPartiesVidesSansLigneBlanche()
    {
        // Only street, commune and fax are set, to prove that empty parts leave no blank lines in
        // any block.
        var adr = new Adresse();
        adr.SetAdresseVoie("12 rue des Lilas");
        adr.SetCommune("LYON");
        adr.SetFax("0111223344");

        Assert.Equal("12 rue des Lilas", adr.AdresseSeuleFormatted);
        Assert.Equal("12 rue des Lilas" + NL + "LYON", adr.AdresseCompleteFormatted);
        // With no country set, the block with country is identical to the plain complete block.
        Assert.Equal(adr.AdresseCompleteFormatted, adr.AdresseCompleteAvecPaysFormatted);
        Assert.Equal("", adr.TelephonesFormatted);
        // Le fax seul, sans ligne de téléphone au-dessus.
        Assert.Equal("12 rue des Lilas" + NL + "LYON" + NL + "Fax : 01.11.22.33.44", adr.AdresseCompleteTelFaxFormatted);

        // With only the second phone set, the Tel line holds that number alone, with no leading
        // separator.
        adr.SetTelephone2("0607080910");
        Assert.Equal("Tel : 06.07.08.09.10" + NL + "Fax : 01.11.22.33.44", adr.TelephonesFaxFormatted);
        // An address with nothing set gives an empty string rather than a run of line endings.
        Assert.Equal("", new Adresse().AdresseCompleteAvecPaysTelFaxFormatted);
    }

    /// <summary>
    /// Only exactly ten digits, such as 0102030405, are split into five dotted pairs; a spaced
    /// number or a +33 number is returned exactly as entered.
    /// </summary>
    [Theory]
    [InlineData("0102030405", "01.02.03.04.05")]
    [InlineData("01.02.03.04.05", "01.02.03.04.05")]
    [InlineData("01 02 03 04 05", "01 02 03 04 05")] // séparateur inconnu : rendu tel quel
    [InlineData("+33102030405", "+33102030405")]     // pas 10 chiffres : rendu tel quel
    [InlineData("", "")]
    public void Telephone_FormatLaPosteSeulementPourDixChiffres(string saisi, string attendu)
    {
        var adr = new Adresse();
        adr.SetTelephone1(saisi);
        Assert.Equal(attendu, adr.Telephone1Formatted);
    }

    [Theory]
    [InlineData("paris-10", " 75010 ", true)]  // casse, espaces et tiret de commune ignorés
    [InlineData("PARIS 10", "75010", true)]
    [InlineData("PARIS_10", "75010", false)]   // seule la ponctuation '-' est normalisée
    [InlineData("PARIS 10", "75011", false)]
    public void CompareAdresse_IgnoreCasseEspacesEtTiretDeCommune(string commune, string codePostal, bool egales)
    {
        // The two addresses differ in the case and trailing space of the name, in the case of the
        // street and country, and in phone and mail; only commune and postal code vary between
        // cases, so they decide the result.
        var reference = new Adresse("DUPONT", "", "", "12 RUE DES LILAS", "", "75010", "PARIS 10", "FRANCE",
            "0102030405", "", "", "", "");
        var autre = new Adresse("Dupont ", "", "", "12 rue des Lilas", "", codePostal, commune, "france",
            "0999999999", "", "", "autre@exemple.fr", "");

        // Les téléphones et le mail ne comptent pas dans la comparaison.
        Assert.Equal(egales, reference.CompareAdresse(autre));
        // A null address to compare against is rejected rather than treated as unequal.
        Assert.Throws<ArgumentNullException>(() => reference.CompareAdresse(null));
    }

    [Fact]
    public void Construction_DepuisIAdresseEtISimpleAdresse()
    {
        // All thirteen arguments are set, so the IAdresse copy is checked on the whole formatted
        // block and, separately, on Mail and NomContact.
        var source = new Adresse("Dest1", "Dest2", "Compl", "Voie", "Dist", "38000", "GRENOBLE", "FRANCE",
            "0102030405", "0607080910", "0111223344", "a@b.fr", "Contact");
        var copie = new Adresse((IAdresse)source);
        Assert.Equal(source.AdresseCompleteAvecPaysTelFaxFormatted, copie.AdresseCompleteAvecPaysTelFaxFormatted);
        Assert.Equal(("a@b.fr", "Contact"), (copie.Mail, copie.NomContact));

        var simple = new AdresseSimple
        {
            NomComplet = "Marie Curie", Adresse1 = "1 place du Marché", Adresse2 = "CS 100",
            CodePostal = "69001", Commune = "LYON", Telephone1 = "0102030405", Fax = "0111223344",
            Mail = "m@c.fr", NomContact = "Pierre",
        };
        // The country is passed separately because ISimpleAdresse, as AdresseSimple shows, carries
        // no country member.
        var adr = new Adresse(simple, "FRANCE");

        // Adresse1 -> voie, Adresse2 -> distribution spéciale, pas de destinataire 2 ni de complément.
        Assert.Equal(("Marie Curie", "", ""), (adr.Destinataire1, adr.Destinataire2, adr.ComplementAdresse));
        Assert.Equal(("1 place du Marché", "CS 100"), (adr.AdresseVoie, adr.DistributionSpeciale));
        Assert.Equal(("69001", "LYON", "FRANCE"), (adr.CodePostal, adr.Commune, adr.Pays));
        Assert.Equal(("0102030405", "", "0111223344"), (adr.Telephone1, adr.Telephone2, adr.Fax));
        Assert.Equal(("m@c.fr", "Pierre"), (adr.Mail, adr.NomContact));

        // The casts choose between the two constructor overloads; each rejects a null source.
        Assert.Throws<ArgumentNullException>(() => new Adresse((IAdresse)null));
        Assert.Throws<ArgumentNullException>(() => new Adresse((ISimpleAdresse)null, "FRANCE"));
    }
}
