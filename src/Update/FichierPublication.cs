using GallaTor.Extensions;
using System.IO.Abstractions;

namespace GallaTor.Update
{
    /// <summary>
    /// Objet représentant un fichier lié à la mise à jour de l'application...
    /// </summary>
    public sealed class FichierPublication
    {
        #region Constructeur

        /// <summary>
        /// Initializes a new instance of the <see cref="FichierPublication"/> class.
        /// </summary>
        /// <param name="file">Fichier lié à la mise à jour.</param>
        /// <param name="rootDirectory">Dossier répertoire racine.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public FichierPublication(IFileInfo file, IDirectoryInfo rootDirectory)
        {
            if (file is null)
            {
                throw new System.ArgumentNullException(nameof(file));
            }

            if (rootDirectory is null)
            {
                throw new System.ArgumentNullException(nameof(rootDirectory));
            }

            // Removes every occurrence of the root path (case-sensitive), then cuts the file name
            // off the end. Example: root "C:\App" with "C:\App\bin\x.dll" gives "\bin\x.dll",
            // minus 5 characters, so "\bin\". A file at the root gives "\".
            CheminRelatif = file.FullName.Replace(rootDirectory.FullName, string.Empty)[..^file.Name.Length];
            NomFichier = file.Name;
            // Relative path plus name, so identical names in different folders get distinct keys:
            // "\bin\x.dll".
            Id = CheminRelatif + NomFichier;
            // UTC keeps comparisons independent of the machine's time zone.
            DateModification = file.LastWriteTimeUtc;
            Taille = file.Length;
            // Reads the whole file to hash it, so construction costs grow with file size.
            MD5Hash = file.ToMD5Hash();
            ExtensionFichier = file.Extension;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FichierPublication"/> class.
        /// </summary>
        /// <param name="dRow">Ligne de la base de donnée.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public FichierPublication(System.Data.DataRow dRow)
        {
            if (dRow is null)
            {
                throw new System.ArgumentNullException(nameof(dRow));
            }

            // Id is taken from the row as stored, not rebuilt from CheminRelatif and NomFichier.
            Id = dRow["ID"].ToString();
            CheminRelatif = dRow["CheminRelatif"].ToString();
            NomFichier = dRow["NomFichier"].ToString();
            // Both values are parsed with the invariant culture, matching the typed DateTime and
            // long that GetRow stores.
            DateModification = System.Convert.ToDateTime(dRow["DateModif"], System.Globalization.CultureInfo.InvariantCulture);
            Taille = long.Parse(dRow["Taille"].ToString(), System.Globalization.CultureInfo.InvariantCulture);
            MD5Hash = dRow["MD5Hash"].ToString();
            ExtensionFichier = dRow["ExtensionFichier"].ToString();
        }

        #endregion Constructeur

        #region Proproétés - Méthodes

        /// <summary>
        /// Identifiant du fichier.
        /// </summary>
        /// <value>
        /// Cet identifiant permet de gérer les doublons fichiers lors du Chargement des données.
        /// </value>
        public string Id { get; private set; }

        /// <summary>
        /// Répertoire relatif (Répertoire compris dans l'application).
        /// </summary>
        /// <value>
        /// Répertoire racine.
        /// </value>
        public string CheminRelatif { get; private set; }

        /// <summary>
        /// Nom du fichier.
        /// </summary>
        /// <value>
        /// The name of the file.
        /// </value>
        public string NomFichier { get; private set; }

        /// <summary>
        /// Date de modification en UTC du fichier.
        /// </summary>
        /// <value>
        /// Date/Heure de modification du fichier.
        /// </value>
        public System.DateTime DateModification { get; private set; }

        /// <summary>
        /// Taille du fichier en octet.
        /// </summary>
        /// <value>
        /// La taille.
        /// </value>
        public long Taille { get; private set; }

        /// <summary>
        /// Code unique MD5 du fichier.
        /// </summary>
        /// <value>
        /// Le hash permettant de vérifier l'intégrité du fichier.
        /// </value>
        public string MD5Hash { get; private set; }

        /// <summary>
        /// Extension du fichier, avec le point devant...
        /// </summary>
        /// <value>
        /// Extension du fichier.
        /// </value>
        public string ExtensionFichier { get; private set; }

        /// <summary>
        /// Recupère un DataRow à partir de cet objet.
        /// </summary>
        /// <param name="tb">Variable du tableau.</param>
        /// <returns>Un dataRow.</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        public System.Data.DataRow GetRow(System.Data.DataTable tb)
        {
            if (tb is null)
            {
                throw new System.ArgumentNullException(nameof(tb));
            }

            var dRow = tb.NewRow();
            // Column names must match those read by the row constructor, or a save and reload
            // loses data.
            dRow["ID"] = Id;
            dRow["CheminRelatif"] = CheminRelatif;
            dRow["NomFichier"] = NomFichier;
            dRow["DateModif"] = DateModification;
            dRow["Taille"] = Taille;
            dRow["MD5Hash"] = MD5Hash;
            dRow["ExtensionFichier"] = ExtensionFichier;
            return dRow;
        }

        #endregion Proproétés - Méthodes
    }

    /// <summary>
    /// Callers choose the key; the type adds nothing to Dictionary.
    /// </summary>
    internal sealed class FichierPublicationDictionary : System.Collections.Generic.Dictionary<string, FichierPublication>
    {
    }
}
