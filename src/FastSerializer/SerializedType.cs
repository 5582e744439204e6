namespace GallaTor.FastSerializer {

	/// <summary>
	/// Code écrit devant chaque objet par <see cref="SerializationWriter.WriteObject"/>.
	/// </summary>
	internal enum SerializedType : byte {
		Null,
		String,
		Boolean,
		Byte,
		SByte,
		Int16,
		UInt16,
		Int32,
		UInt32,
		Int64,
		UInt64,
		Decimal,
		Double,
		DateTime,
		Guid,
		OwnedData
	}
}
