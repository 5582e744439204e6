using System;
using System.IO;
using System.Text;

namespace GallaTor.FastSerializer {

	/// <summary>
	/// Relit les valeurs écrites par un <see cref="SerializationWriter"/>, dans le même ordre.
	/// </summary>
	public sealed class SerializationReader : IDisposable {

		private readonly MemoryStream _stream;
		private readonly BinaryReader _reader;

		public SerializationReader (byte[] data) {
			_stream = new MemoryStream(data);
			_reader = new BinaryReader(_stream, Encoding.UTF8);
		}

		/// <summary>
		/// Nombre d'octets qui n'ont pas encore été lus.
		/// </summary>
		public long BytesRemaining {
			get {
				return _stream.Length - _stream.Position;
			}
		}

		/// <summary>
		/// Lit un booléen.
		/// </summary>
		public bool ReadBoolean () {
			return _reader.ReadBoolean();
		}

		/// <summary>
		/// Lit une chaîne écrite par WriteOptimized (null si la chaîne écrite était nulle).
		/// </summary>
		public string ReadString () {
			return _reader.ReadBoolean() ? _reader.ReadString() : null;
		}

		/// <summary>
		/// Lit une chaîne écrite par WriteOptimized (null si la chaîne écrite était nulle).
		/// </summary>
		public string ReadOptimizedString () {
			return ReadString();
		}

		/// <summary>
		/// Lit un objet écrit par WriteObject.
		/// </summary>
		public Object ReadObject () {
			var type = (SerializedType)_reader.ReadByte();
			switch (type) {
				case SerializedType.Null:
					return null;
				case SerializedType.String:
					return _reader.ReadString();
				case SerializedType.Boolean:
					return _reader.ReadBoolean();
				case SerializedType.Byte:
					return _reader.ReadByte();
				case SerializedType.SByte:
					return _reader.ReadSByte();
				case SerializedType.Int16:
					return _reader.ReadInt16();
				case SerializedType.UInt16:
					return _reader.ReadUInt16();
				case SerializedType.Int32:
					return _reader.ReadInt32();
				case SerializedType.UInt32:
					return _reader.ReadUInt32();
				case SerializedType.Int64:
					return _reader.ReadInt64();
				case SerializedType.UInt64:
					return _reader.ReadUInt64();
				case SerializedType.Decimal:
					return _reader.ReadDecimal();
				case SerializedType.Double:
					return _reader.ReadDouble();
				case SerializedType.DateTime:
					return DateTime.FromBinary(_reader.ReadInt64());
				case SerializedType.Guid:
					return new Guid(_reader.ReadBytes(16));
				case SerializedType.OwnedData:
					var owned = (IOwnedDataSerializable)Activator.CreateInstance(Type.GetType(_reader.ReadString(), true)!, true)!;
					owned.DeserializeOwnedData(this, null);
					return owned;
				default:
					throw new NotSupportedException(type.ToString());
			}
		}

		public void Dispose () {
			_reader.Dispose();
		}
	}
}
