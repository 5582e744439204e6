using System.IO;

namespace GallaTor.FastSerializer {

	/// <summary>
	/// Interface représentant une classe utilisé pour effectuer la 
	/// compression des données binaires.
	/// </summary>
	public interface IMemoryStreamByteCompressor : IByteCompressor {

		/// <summary>
		/// Effectuer la compression d'un MemoryStream.
		/// </summary>
		/// <param name="memoryStream">Flux à compresser.</param>
		/// <returns>Données compressées.</returns>
		byte[] Compress (MemoryStream memoryStream);
	}
}
