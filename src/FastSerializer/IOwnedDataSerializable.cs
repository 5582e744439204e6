using System;

namespace GallaTor.FastSerializer {

	/// <summary>
	/// Interface to stream up and down an instance of a class that is responsible for its own serialization
	/// </summary>
	public interface IOwnedDataSerializable {

		///<summary>
		/// Serialize the instance.
		/// </summary>
		/// <param name="writer">The writer instantiated by FastSerialiser.</param>
		/// <param name="context">A user set object that can have user set items added which can be used 
		/// when serializing.</param>
		void SerializeOwnedData (SerializationWriter writer, Object context);

	    /// <summary>
		/// Deserialize am instance.
		/// </summary>
		/// <param name="reader">The Deserialization Reader instantiated by FastSerialiser</param>
		/// <param name="context">A user set object that can have user set items added which can be used 
		/// when deserializing</param>
		void DeserializeOwnedData (SerializationReader reader, Object context);
	}
}
