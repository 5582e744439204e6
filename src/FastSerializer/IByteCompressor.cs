using System;

namespace GallaTor.FastSerializer {

	/// <summary>
	/// Interface représentant une classe utilisé pour effectuer la 
	/// compression des données binaires.
	/// </summary>
	public interface IByteCompressor {

		/// <summary>
		/// Effectuer la compression des données binaires.
		/// </summary>
		/// <param name="serializedData">Données à compresser.</param>
		/// <returns>Données compressées.</returns>
		Byte[] Compress (Byte[] serializedData);


		/// <summary>
		/// Effectuer la décompression des données binaires.
		/// </summary>
		/// <param name="compressedData">Données à décompresser.</param>
		/// <returns>Données décompressées.</returns>
		Byte[] Decompress (Byte[] compressedData);
	}
}
