namespace GallaTor.Wrappers
{
    /// <summary>
    /// Rédacteur de texte dans un fichier, pour pouvoir remplacer l'écriture sur disque.
    /// </summary>
    public interface IStreamWriter : System.IDisposable
    {
        /// <summary>
        /// Le flux de base du rédacteur de texte.
        /// </summary>
        System.IO.Stream BaseStream { get; }

        /// <summary>
        /// Crée le rédacteur de texte sur le fichier indiqué, en ajout ou en écrasement, avec l'encodage donné.
        /// </summary>
        void Initialize(string path, bool append, System.Text.Encoding encoding);

        /// <summary>
        /// Écrit une chaîne dans le flux.
        /// </summary>
        void Write(string value);

        /// <summary>
        /// Écrit dans le flux de base toutes les données mises en mémoire tampon.
        /// </summary>
        void Flush();
    }
}
