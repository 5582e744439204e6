namespace GallaTor.Wrappers
{
    /// <summary>
    /// This class only forwards calls to System.IO.StreamWriter.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(Justification = "Couverture non nécessaire car il s'agit d'un Wrapper")]
    public sealed class StreamWriterProvider : IStreamWriter, System.IDisposable
    {
        /// <summary>
        /// Null until Initialize is called. Every other member dereferences it, including Dispose,
        /// so calling them earlier throws NullReferenceException.
        /// </summary>
        private System.IO.StreamWriter _strWriter;

        /// <summary>
        /// Le flux de base du rédacteur de texte.
        /// </summary>
        /// <returns>Le flux de base du rédacteur de texte.</returns>
        public System.IO.Stream BaseStream => _strWriter.BaseStream;

        /// <summary>
        /// Ferme le rédacteur de texte en cours et le flux sous-jacent, et libère toutes les ressources système associées au rédacteur de texte.
        /// </summary>
        public void Dispose() => _strWriter.Dispose();

        /// <summary>
        /// Efface tous les tampons du rédacteur de texte en cours et provoque l’écriture de toutes les données mises en mémoire tampon dans le flux de base.
        /// </summary>
        public void Flush() => _strWriter.Flush();

        /// <summary>
        /// Crée le rédacteur de texte sur le fichier indiqué, en ajout ou en écrasement, avec l'encodage donné.
        /// </summary>
        public void Initialize(string path, bool append, System.Text.Encoding encoding) => _strWriter = new System.IO.StreamWriter(path, append, encoding);

        /// <summary>
        /// Écrit une chaîne dans le flux.
        /// </summary>
        /// <param name="value">La chaîne à écrire dans le flux.</param>
        /// <exception cref="T:System.ArgumentNullException"></exception>
        /// <exception cref="T:System.ObjectDisposedException"></exception>
        /// <exception cref="T:System.NotSupportedException"></exception>
        /// <exception cref="T:System.IO.IOException"></exception>
        public void Write(string value) => _strWriter.Write(value);
    }
}
