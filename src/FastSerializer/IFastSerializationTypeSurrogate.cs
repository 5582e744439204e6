using System;

namespace GallaTor.FastSerializer {

	/// <summary>
	/// Interface pour les classes ayant un mecanisme de serialisation/deserialisation spécifique
	/// </summary>
	public interface IFastSerializationTypeSurrogate {

		/// <summary>
		/// Retourne true si la classe supporte le type passé en parametre
		/// </summary>
		bool SupportsType (Type type);

		/// <summary>
		/// Serialisation d'un objet
		/// </summary>
		/// <param name="writer">The writer instancie par FastSerialiser.</param>
		/// <param name="value">instance de l'objet a serialiser.</param>
		void Serialize (SerializationWriter writer, Object value);


		/// <summary>
		/// Deserialisation d'un objet
		/// </summary>
		/// <param name="reader">Deserialisation Reader instance instancie par FastSerialiser</param>
		/// <param name="type">Type of object to deserialize</param>
		Object Deserialize (SerializationReader reader, Type type);

	}

}
