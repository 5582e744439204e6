/*
 * Holds a postal address as thirteen strings: recipients, street lines, postcode, town, country,
 * phones, fax, mail and contact name. It also builds multi-line text blocks from those strings.
 * Values come in through the constructors, through the Set methods (which trim and turn null into
 * string.Empty), or through SetCompleteAdresse, which copies another IAdresse or maps an
 * ISimpleAdresse. The formatted properties nest: AdresseSeuleFormatted feeds
 * AdresseCompleteFormatted, and the country and phone/fax variants extend that block, each
 * skipping blank parts and joining the rest with line breaks. The FastSerializer hooks write and
 * read the fields in a fixed order after the base class's data, and CompareAdresse checks whether
 * two addresses share the same postal fields, ignoring case and surrounding spaces.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;
using System.Globalization;
using GallaTor.Domain.Entities;
using GallaTor.FastSerializer;

namespace GallaTor.Objets.Core
{
    /// <summary>
    /// Classe représentant une adresse.
    /// </summary>
    [Serializable()]
    public sealed class Adresse : SerializableObject, IAdresse
    {
        /// <summary>
        /// These thirteen strings are the whole state of an address. The Set methods always store
        /// either trimmed text or string.Empty, while the thirteen-argument constructor and
        /// SetCompleteAdresse store values exactly as given.
        /// </summary>
        private string _destinataire1;
        private string _destinataire2;
        private string _complementAdresse;
        private string _adresseVoie;
        private string _distributionSpeciale;
        private string _codePostal;
        private string _commune;
        private string _pays;
        private string _telephone1;
        private string _telephone2;
        private string _fax;
        private string _mail;
        private string _nomContact;

        #region Constructeurs surchargeables

        /// <summary>
        /// Runs when the object is rebuilt from a SerializationInfo; it reads nothing itself and
        /// hands the data to the base constructor.
        /// </summary>
        private Adresse(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Seuls les champs présents dans cette classe seront désérialisés par ce constructeur : ceux 
            // des classes héritées doivent être désérialisés dans le constructeur "protected" adéquat associé.
        }

        /// <summary>
        /// Carries the platform's SYSLIB0051 diagnostic ID, the one used for legacy serialization
        /// members, so callers get the matching obsolescence warning.
        /// </summary>
        [Obsolete(DiagnosticId = "SYSLIB0051")]
        [System.Security.SecurityCritical]  // Satisfies infrastructure requirement
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Les champs seront sérialisés par "InternalSerializeOwnedData" dans la classe.
            // Ainsi, ils pourront être sérialisés dans le bon ordre, surtout au niveau 
            // d'objet hérités (cas d'un nouveau champ qui apparait dans une classe intermédiaire).
        }

        /// <summary>
        /// Appends this class's thirteen strings after whatever the base class writes. A reader
        /// must therefore consume the base data first and then these strings in exactly this order.
        /// </summary>
        protected override void InternalSerializeOwnedData(SerializationWriter writer, Object context)
        {
            // Checked before the base call, so a null writer is reported under this parameter name
            // before anything is written.
            if (writer == null) { throw new ArgumentNullException("writer"); }
            base.InternalSerializeOwnedData(writer, context);

            // Les champs doivent être sérialisés dans le même ordre que dans "InternalDeserializeOwnedData" !!! 
            // Si un nouveau champ apparait dans une classe héritée, créer une version de classe,
            // et sérialiser/désérialiser ce nouveau champ en conséquence (sinon l'ajout d'une nouvelle classe intermédiaire 
            // créera des bogues)

            writer.WriteOptimized(_destinataire1);
            writer.WriteOptimized(_destinataire2);
            writer.WriteOptimized(_complementAdresse);
            writer.WriteOptimized(_adresseVoie);
            writer.WriteOptimized(_distributionSpeciale);
            writer.WriteOptimized(_codePostal);
            writer.WriteOptimized(_commune);
            writer.WriteOptimized(_pays);
            writer.WriteOptimized(_telephone1);
            writer.WriteOptimized(_telephone2);
            writer.WriteOptimized(_fax);
            writer.WriteOptimized(_mail);
            writer.WriteOptimized(_nomContact);
        }

        /// <summary>
        /// Mirror of InternalSerializeOwnedData: base data first, then the same thirteen strings in
        /// the same sequence. Reading one field out of place shifts every later field, so that for
        /// example _commune would receive the country.
        /// </summary>
        protected override void InternalDeserializeOwnedData(SerializationReader reader, Object context)
        {
            if (reader == null) { throw new ArgumentNullException("reader"); }
            base.InternalDeserializeOwnedData(reader, context);

            // Les champs doivent être désérialisé dans le même ordre que dans "InternalSerializeOwnedData" !!! 
            // Si un nouveau champ apparait dans une classe héritée, créer une version de classe,
            // et sérialiser/désérialiser ce nouveau champ en conséquence (sinon l'ajout d'une nouvelle classe intermédiaire 
            // créera des bogues)

            _destinataire1 = reader.ReadOptimizedString();
            _destinataire2 = reader.ReadOptimizedString();
            _complementAdresse = reader.ReadOptimizedString();
            _adresseVoie = reader.ReadOptimizedString();
            _distributionSpeciale = reader.ReadOptimizedString();
            _codePostal = reader.ReadOptimizedString();
            _commune = reader.ReadOptimizedString();
            _pays = reader.ReadOptimizedString();
            _telephone1 = reader.ReadOptimizedString();
            _telephone2 = reader.ReadOptimizedString();
            _fax = reader.ReadOptimizedString();
            _mail = reader.ReadOptimizedString();
            // _nomContact is the last value this class reads; any new field must be read and
            // written at matching positions in both methods.
            _nomContact = reader.ReadOptimizedString();
        }

        /// <summary>
        /// Cette méthode permet de controler le processus de création de l'objet.
        /// </summary>
        public Adresse()
        {
            // Initialisations par défaut (provenant de la base de données)
            _destinataire1 = string.Empty;
            // Like _destinataire1 above, every field starts as string.Empty, so the formatted
            // properties, which call Trim on fields, work on a freshly created instance.
            _destinataire2 = string.Empty;
            _complementAdresse = string.Empty;
            _adresseVoie = string.Empty;
            _distributionSpeciale = string.Empty;
            _codePostal = string.Empty;
            _commune = string.Empty;
            _pays = string.Empty;
            _telephone1 = string.Empty;
            _telephone2 = string.Empty;
            _fax = string.Empty;
            _mail = string.Empty;
            _nomContact = string.Empty;
        }

        /// <summary>
        /// <para>Constructeur permettant de déclarer explicitement une adresse complète.</para>
        /// </summary>
        public Adresse(IAdresse adr)
        {
            // Déléguer pour éviter code redondant
            SetCompleteAdresse(adr);
        }

        /// <summary>
        /// <para>Constructeur permettant de déclarer explicitement une adresse.</para>
        /// </summary>
        public Adresse(ISimpleAdresse adr, string pays)
        {
            // Déléguer pour éviter code redondant
            SetCompleteAdresse(adr, pays);
        }

        /// <summary>
        /// <para>Constructeur permettant de déclarer explicitement tous les champs de l'adresse.</para>
        /// </summary>
        public Adresse(string dest1, string dest2, string complAdr, string adrVoie, string distSpec, string cPostal, string commune, string pays,
            string tel1, string tel2, string fax, string mail, string nomContact)
        {
            // Values are stored exactly as passed, without the trimming or null-to-empty
            // conversion the Set methods apply; a null argument stays null.
            _destinataire1 = dest1;
            _destinataire2 = dest2;
            _complementAdresse = complAdr;
            _adresseVoie = adrVoie;
            _distributionSpeciale = distSpec;
            _codePostal = cPostal;
            _commune = commune;
            _pays = pays;
            _telephone1 = tel1;
            _telephone2 = tel2;
            _fax = fax;
            _mail = mail;
            _nomContact = nomContact;
        }
        #endregion

        #region Accesseurs surchargeables
        /// <summary>
        /// The plain getters return stored values unchanged; only the properties ending in
        /// Formatted reshape text.
        /// </summary>
        public string Destinataire1 { get { return _destinataire1; } }
        public string Destinataire2 { get { return _destinataire2; } }
        public string ComplementAdresse { get { return _complementAdresse; } }
        public string AdresseVoie { get { return _adresseVoie; } }
        public string DistributionSpeciale { get { return _distributionSpeciale; } }
        public string CodePostal { get { return _codePostal; } }
        public string Commune { get { return _commune; } }
        /// <summary>
        /// Renvoie le code postal + la ville sur une ligne, ex : 99999 VILLESUPAUM
        /// </summary>
        public string CodePostalCommune { get { return (_codePostal + " " + _commune).Trim(); } }
        public string Pays { get { return _pays; } }
        public string Telephone1 { get { return _telephone1; } }
        /// <summary>
        /// Telephone1Formatted, Telephone2Formatted and FaxFormatted pass the raw value through
        /// FormatTelephone. So '0123456789' reads as '01.23.45.67.89', while a value that does not
        /// have ten characters once dots are removed comes back unchanged.
        /// </summary>
        public string Telephone1Formatted { get { return FormatTelephone(_telephone1); } }
        public string Telephone2 { get { return _telephone2; } }
        public string Telephone2Formatted { get { return FormatTelephone(_telephone2); } }
        public string Fax { get { return _fax; } }
        public string FaxFormatted { get { return FormatTelephone(_fax); } }
        public string Mail { get { return _mail; } }

        /// <summary>
        /// Joins the non-blank street lines (complement, street, special distribution) with
        /// AppendLine, so a missing part leaves no empty line. For example, complement '', street '
        /// 12 rue Haute ' and special 'BP 5' give '12 rue Haute', a line break, then 'BP 5'.
        /// </summary>
        public string AdresseSeuleFormatted
        {
            get
            {
                StringBuilder strBld = new StringBuilder();

                if (!String.IsNullOrEmpty(_complementAdresse.Trim()))
                {
                    strBld.Append(_complementAdresse.Trim());
                }
                if (!String.IsNullOrEmpty(_adresseVoie.Trim()))
                {
                    // A separator is added only once something has been written, so the result
                    // never begins with a line break; the same pattern recurs in every formatted
                    // block below.
                    if (strBld.Length > 0)
                    {
                        strBld.AppendLine();
                    }
                    strBld.Append(_adresseVoie.Trim());
                }
                if (!String.IsNullOrEmpty(_distributionSpeciale.Trim()))
                {
                    if (strBld.Length > 0)
                    {
                        strBld.AppendLine();
                    }
                    strBld.Append(_distributionSpeciale.Trim());
                }

                // Returns string.Empty when all three street fields are blank.
                return strBld.ToString();
            }
        }
        /// <summary>
        /// Builds the address block in postal order: recipient 1, recipient 2, the street lines,
        /// then 'postcode town', skipping each blank part.
        /// </summary>
        public string AdresseCompleteFormatted
        {
            get
            {
                StringBuilder strBld = new StringBuilder();

                if (!String.IsNullOrEmpty(_destinataire1.Trim()))
                {
                    strBld.Append(_destinataire1.Trim());
                }
                if (!String.IsNullOrEmpty(_destinataire2.Trim()))
                {
                    if (strBld.Length > 0)
                    {
                        strBld.AppendLine();
                    }
                    strBld.Append(_destinataire2.Trim());
                }
                // AdresseSeuleFormatted may itself span several lines; those lines are kept, and
                // only its outer whitespace is trimmed.
                if (!String.IsNullOrEmpty(AdresseSeuleFormatted.Trim()))
                {
                    if (strBld.Length > 0)
                    {
                        strBld.AppendLine();
                    }
                    strBld.Append(AdresseSeuleFormatted.Trim());
                }
                // CodePostalCommune already trims, so with an empty postcode and town 'PARIS' the
                // concatenation ' PARIS' becomes 'PARIS'. When both are empty, this step adds
                // nothing.
                if (!String.IsNullOrEmpty(CodePostalCommune.Trim()))
                {
                    if (strBld.Length > 0)
                    {
                        strBld.AppendLine();
                    }
                    strBld.Append(CodePostalCommune.Trim());
                }

                return strBld.ToString();
            }
        }
        /// <summary>
        /// Same block as AdresseCompleteFormatted, with the trimmed country added on an extra line
        /// when it is not blank.
        /// </summary>
        public string AdresseCompleteAvecPaysFormatted
        {
            get
            {
                StringBuilder strBld = new StringBuilder();

                strBld.Append(AdresseCompleteFormatted);
                if (!String.IsNullOrEmpty(_pays.Trim()))
                {
                    if (strBld.Length > 0)
                    {
                        strBld.AppendLine();
                    }
                    strBld.Append(_pays.Trim());
                }

                return strBld.ToString();
            }
        }
        /// <summary>
        /// Appends the phone and fax lines from TelephonesFaxFormatted under the address block,
        /// without the country.
        /// </summary>
        public string AdresseCompleteTelFaxFormatted
        {
            get
            {
                StringBuilder strBld = new StringBuilder();

                strBld.Append(AdresseCompleteFormatted);
                if (!String.IsNullOrEmpty(TelephonesFaxFormatted))
                {
                    if (strBld.Length > 0)
                    {
                        strBld.AppendLine();
                    }
                    strBld.Append(TelephonesFaxFormatted);
                }

                return strBld.ToString();
            }
        }
        /// <summary>
        /// Combines the country variant with the phone and fax lines, giving the order address,
        /// country, phones, fax.
        /// </summary>
        public string AdresseCompleteAvecPaysTelFaxFormatted
        {
            get
            {
                StringBuilder strBld = new StringBuilder();

                strBld.Append(AdresseCompleteAvecPaysFormatted);
                if (!String.IsNullOrEmpty(TelephonesFaxFormatted))
                {
                    if (strBld.Length > 0)
                    {
                        strBld.AppendLine();
                    }
                    strBld.Append(TelephonesFaxFormatted);
                }

                return strBld.ToString();
            }
        }

        public string NomContact { get { return _nomContact; } }

        /// <summary>Obtient une représentation formatée des numéros de téléphones renseignés.</summary>
        public string TelephonesFormatted
        {
            get
            {
                // Collects up to two formatted numbers. The emptiness test is on the raw value, so
                // the list ends with zero, one or two entries.
                List<string> lstTelephones = [];

                if (!string.IsNullOrEmpty(Telephone1)) { lstTelephones.Add(Telephone1Formatted); }
                if (!string.IsNullOrEmpty(Telephone2)) { lstTelephones.Add(Telephone2Formatted); }

                // Two numbers share one line separated by '  -  ', as in 'Tel : 01.23.45.67.89  -
                // 06.11.22.33.44'. With only Telephone2 set, it becomes the single entry and no
                // separator appears.
                if (lstTelephones.Count == 2) { return "Tel : " + lstTelephones[0] + "  -  " + lstTelephones[1]; }
                else if (lstTelephones.Count == 1) { return "Tel : " + lstTelephones[0]; }
                else { return string.Empty; }
            }
        }

        /// <summary>Obtient une représentation formatée des numéros de téléphones et de fax renseignés.</summary>
        public string TelephonesFaxFormatted
        {
            // Puts the phones on one line and the fax on the next, for example 'Tel :
            // 01.23.45.67.89' then 'Fax : 01.23.45.67.90'. Returns string.Empty when neither is
            // filled.
            get
            {
                StringBuilder strBld = new StringBuilder();

                if (!String.IsNullOrEmpty(TelephonesFormatted)) { strBld.Append(TelephonesFormatted); }
                // Unlike the phone test, the fax is checked after trimming, so a fax made only of
                // spaces is left out.
                if (!String.IsNullOrEmpty(_fax.Trim()))
                {
                    if (strBld.Length > 0) { strBld.AppendLine(); }
                    strBld.Append("Fax : " + FaxFormatted);
                }

                return strBld.ToString();
            }
        }
        #endregion

        #region Mutateurs surchargeables

        #region 1 par 1
        /// <summary>
        /// Each Set method maps null or empty input to string.Empty and otherwise stores the
        /// trimmed text, so '  75001 ' becomes '75001' and a value of only spaces also ends up as
        /// string.Empty.
        /// </summary>
        public void SetDestinataire1(string dest1)
        {
            _destinataire1 = String.IsNullOrEmpty(dest1) ? string.Empty : dest1.Trim();
        }
        public void SetDestinataire2(string dest2)
        {
            _destinataire2 = String.IsNullOrEmpty(dest2) ? string.Empty : dest2.Trim();
        }
        public void SetComplementAdresse(string complAdr)
        {
            _complementAdresse = String.IsNullOrEmpty(complAdr) ? string.Empty : complAdr.Trim();
        }
        public void SetAdresseVoie(string adresVoie)
        {
            _adresseVoie = String.IsNullOrEmpty(adresVoie) ? string.Empty : adresVoie.Trim();
        }
        public void SetDistributionSpeciale(string distSpec)
        {
            _distributionSpeciale = String.IsNullOrEmpty(distSpec) ? string.Empty : distSpec.Trim();
        }
        public void SetCodePostal(string cPost)
        {
            _codePostal = String.IsNullOrEmpty(cPost) ? string.Empty : cPost.Trim();
        }
        public void SetCommune(string com)
        {
            _commune = String.IsNullOrEmpty(com) ? string.Empty : com.Trim();
        }
        public void SetPays(string pays)
        {
            _pays = String.IsNullOrEmpty(pays) ? string.Empty : pays.Trim();
        }
        public void SetTelephone1(string tel1)
        {
            _telephone1 = String.IsNullOrEmpty(tel1) ? string.Empty : tel1.Trim();
        }
        public void SetTelephone2(string tel2)
        {
            _telephone2 = String.IsNullOrEmpty(tel2) ? string.Empty : tel2.Trim();
        }
        public void SetFax(string fax)
        {
            _fax = String.IsNullOrEmpty(fax) ? string.Empty : fax.Trim();
        }
        public void SetMail(string mail)
        {
            _mail = String.IsNullOrEmpty(mail) ? string.Empty : mail.Trim();
        }
        public void SetNomContact(string nomContact)
        {
            _nomContact = String.IsNullOrEmpty(nomContact) ? string.Empty : nomContact.Trim();
        }
        #endregion

        /// <summary>
        /// Copies all thirteen values from another address as they are, without trimming; no
        /// reference to adr itself is kept.
        /// </summary>
        public void SetCompleteAdresse(IAdresse adr)
        {
            // A null source is rejected before any field is assigned, so the instance keeps its
            // previous values.
            if (adr == null) { throw new ArgumentNullException("adr"); }

            _destinataire1 = adr.Destinataire1;
            _destinataire2 = adr.Destinataire2;
            _complementAdresse = adr.ComplementAdresse;
            _adresseVoie = adr.AdresseVoie;
            _distributionSpeciale = adr.DistributionSpeciale;
            _codePostal = adr.CodePostal;
            _commune = adr.Commune;
            _pays = adr.Pays;
            _telephone1 = adr.Telephone1;
            _telephone2 = adr.Telephone2;
            _fax = adr.Fax;
            _mail = adr.Mail;
            _nomContact = adr.NomContact;
        }

        /// <summary>
        /// Charge une adresse en reformattant les variables récupérées d'une base de données légère.
        /// </summary>
        public void SetCompleteAdresse(ISimpleAdresse adr, string pays)
        {
            if (adr == null) { throw new ArgumentNullException("adr"); }

            // The simple form is mapped onto the full one: NomComplet becomes recipient 1,
            // Adresse1 the street and Adresse2 the special-distribution line, while recipient 2
            // and the complement are cleared.
            _destinataire1 = adr.NomComplet;
            _destinataire2 = string.Empty;
            _complementAdresse = string.Empty;
            _adresseVoie = adr.Adresse1;
            _distributionSpeciale = adr.Adresse2;
            _codePostal = adr.CodePostal;
            _commune = adr.Commune;
            // The country is not read from adr; it comes from the caller's argument and is stored
            // as given.
            _pays = pays;
            _telephone1 = adr.Telephone1;
            _telephone2 = adr.Telephone2;
            _fax = adr.Fax;
            _mail = adr.Mail;
            _nomContact = adr.NomContact;
        }

        #endregion

        #region Méthodes
        /// <summary>
        /// Only hyphens are replaced; other punctuation, accents and doubled spaces still count as
        /// differences.
        /// </summary>
        private static string NormalizeCommune(string commune)
        {
            // "PARIS 10" vs "PARIS-10" ne doit pas déclencher un faux positif de "commune divergente"
            return commune.Replace("-", " ");
        }

        /// <summary>
        /// Compare entre elles toutes les propriétés de deux adresses pour vérifier si elles sont égales.
        /// </summary>
        /// <returns>Résultat de la comparaison</returns>
        public bool CompareAdresse(IAdresse otherAdresse)
        {
            // Compares the postal fields only. Phones, fax, mail and contact name are ignored, so
            // two addresses that differ only by phone number count as equal.
            if (otherAdresse == null) { throw new ArgumentNullException("otherAdresse"); }

            // Each field is upper-cased with the current culture and trimmed before comparing, so
            // ' rue haute' equals 'RUE HAUTE'; the first mismatch ends the check.
            if (_destinataire1.ToUpper(CultureInfo.CurrentCulture).Trim() != otherAdresse.Destinataire1.ToUpper(CultureInfo.CurrentCulture).Trim()) { return false; }
            if (_destinataire2.ToUpper(CultureInfo.CurrentCulture).Trim() != otherAdresse.Destinataire2.ToUpper(CultureInfo.CurrentCulture).Trim()) { return false; }
            if (_complementAdresse.ToUpper(CultureInfo.CurrentCulture).Trim() != otherAdresse.ComplementAdresse.ToUpper(CultureInfo.CurrentCulture).Trim()) { return false; }
            if (_adresseVoie.ToUpper(CultureInfo.CurrentCulture).Trim() != otherAdresse.AdresseVoie.ToUpper(CultureInfo.CurrentCulture).Trim()) { return false; }
            if (_distributionSpeciale.ToUpper(CultureInfo.CurrentCulture).Trim() != otherAdresse.DistributionSpeciale.ToUpper(CultureInfo.CurrentCulture).Trim()) { return false; }
            if (_codePostal.ToUpper(CultureInfo.CurrentCulture).Trim() != otherAdresse.CodePostal.ToUpper(CultureInfo.CurrentCulture).Trim()) { return false; }
            // Town names are normalised before upper-casing, so 'Saint-Denis ' and 'SAINT DENIS'
            // compare equal.
            if (NormalizeCommune(_commune).ToUpper(CultureInfo.CurrentCulture).Trim() != NormalizeCommune(otherAdresse.Commune).ToUpper(CultureInfo.CurrentCulture).Trim()) { return false; }
            if (_pays.ToUpper(CultureInfo.CurrentCulture).Trim() != otherAdresse.Pays.ToUpper(CultureInfo.CurrentCulture).Trim()) { return false; }

            // par défaut les deux adresses sont considérées identiques
            return true;
        }

        /// <summary>Formatte les numéros de téléphones selon le format de La Poste (2 à 2 chiffres séparés par un point) si le numéro comporte bien 10 chiffres. Renvoie le numéro d'origine sinon.</summary>
        /// <param name="tel">Le numéro de téléphone à formatter.</param>
        /// <returns>Le numéro de téléphone formatté.</returns>
        private static string FormatTelephone(string tel) // can be string.Empty
        {
            // Null or empty input yields string.Empty rather than the input itself.
            if (string.IsNullOrEmpty(tel)) { return string.Empty; }

            // Only surrounding spaces and dots are removed; inner spaces stay, so '01 23 45 67 89'
            // has 14 characters and is returned untouched.
            string cleanTel = tel.Trim().Replace(".", "");
            // When the cleaned length is not 10, the original string is returned, dots and spaces
            // included. A ten-character value is cut into five pairs, so '01.2345.6789' becomes
            // '0123456789' and then '01.23.45.67.89'. The characters are not checked to be digits.
            if (cleanTel.Length != 10) { return tel; }
            else { return cleanTel.Substring(0, 2) + "." + cleanTel.Substring(2, 2) + "." + cleanTel.Substring(4, 2) + "." + cleanTel.Substring(6, 2) + "." + cleanTel.Substring(8, 2); }
        }
        #endregion
    }
}
