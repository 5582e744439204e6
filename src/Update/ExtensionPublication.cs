namespace GallaTor.Update
{
    /// <summary>
    /// Gère les extensions qui sont à publier lors d'une mise à jour...
    /// </summary>
    public sealed class ExtensionPublication
    {
        #region Constructeur

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtensionPublication" /> class.
        /// </summary>
        /// <param name="extension">L'extension.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public ExtensionPublication(string extension)
        {
            // Blank or whitespace-only values are rejected with ArgumentNullException, not only
            // null.
            if (string.IsNullOrWhiteSpace(extension))
            {
                throw new System.ArgumentNullException(nameof(extension));
            }

            Extension = extension;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtensionPublication" /> class.
        /// </summary>
        /// <param name="dRow">Ligne de la base de donnée.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public ExtensionPublication(System.Data.DataRow dRow)
        {
            if (dRow is null)
            {
                throw new System.ArgumentNullException(nameof(dRow));
            }

            // Unlike the string constructor, the value is not checked for blanks here. A DBNull
            // value becomes an empty string.
            Extension = dRow["Ext"].ToString();
        }

        #endregion Constructeur

        #region Propriétés

        /// <summary>
        /// Identifie l'extension du fichier ( SANS LE POINT...).
        /// </summary>
        /// <value>
        /// Extension du fichier.
        /// </value>
        public string Extension { get; private set; }

        #endregion Propriétés

        #region Méthodes

        /// <summary>
        /// Recupère un DataRow à partir de cet objet.
        /// </summary>
        /// <param name="tb">Table de base.</param>
        /// <returns>Un DataRow...</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        public System.Data.DataRow GetRow(System.Data.DataTable tb)
        {
            if (tb is null)
            {
                throw new System.ArgumentNullException(nameof(tb));
            }

            var dRow = tb.NewRow();
            // Writes the same "Ext" column the row constructor reads, so a save and reload keeps
            // the extension.
            dRow["Ext"] = Extension;
            return dRow;
        }

        #endregion Méthodes
    }

    /// <summary>
    /// Callers choose the key. The type adds nothing to Dictionary.
    /// </summary>
    internal sealed class ExtensionPublicationDictionary : System.Collections.Generic.Dictionary<string, ExtensionPublication>
    {
    }
}
