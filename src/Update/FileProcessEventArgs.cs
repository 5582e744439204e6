namespace GallaTor.Update
{
    /// <summary>
    /// Permet un suivit lors d'une mise à jour...
    /// </summary>
    public sealed class FileProcessEventArgs : System.EventArgs
    {
        #region Constructeur

        /// <summary>
        /// Initializes a new instance of the <see cref="FileProcessEventArgs" /> class.
        /// </summary>
        /// <param name="file">Fichier publication.</param>
        /// <param name="isIndexed">Fichier inclus dans l'index...</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public FileProcessEventArgs(FichierPublication file, bool isIndexed)
        {
            // A null file is rejected here, so handlers can use CurrentFile without a check.
            CurrentFile = file ?? throw new System.ArgumentNullException(nameof(file));
            IsIndexed = isIndexed;
        }

        #endregion Constructeur

        #region Proproétés - Méthodes

        /// <summary>
        /// The fichier actuellement en cours de traitement.
        /// </summary>
        public FichierPublication CurrentFile { get; private set; }

        /// <summary>
        /// Permet de savoir si la ligne a été chargé...
        /// </summary>
        public bool IsIndexed { get; private set; }
        #endregion Proproétés - Méthodes
    }
}
