using System;
using System.IO;
using System.Text;

namespace GallaTor.FastSerializer {

	/// <summary>
	/// Ecrit des valeurs dans un flux mémoire, à relire dans le même ordre avec un
	/// <see cref="SerializationReader"/>.
	/// </summary>
	public sealed class SerializationWriter : IDisposable {

		private readonly MemoryStream _stream;
		private readonly BinaryWriter _writer;

		public SerializationWriter () {
			_stream = new MemoryStream();
			_writer = new BinaryWriter(_stream, Encoding.UTF8);
		}

		/// <summary>
		/// Ecrit un booléen.
		/// </summary>
		public void Write (bool value) {
			_writer.Write(value);
		}

		/// <summary>
		/// Ecrit une chaîne, éventuellement nulle (relue par ReadString ou ReadOptimizedString).
		/// </summary>
		public void WriteOptimized (string value) {
			_writer.Write(value != null);
			if (value != null) {
				_writer.Write(value);
			}
		}

		/// <summary>
		/// Ecrit un objet précédé de son type : null, une valeur simple (chaîne, booléen, entier,
		/// décimal, double, date, Guid) ou un objet <see cref="IOwnedDataSerializable"/>.
		/// </summary>
		/// <exception cref="NotSupportedException">Le type de l'objet n'est pas pris en charge.</exception>
		public void WriteObject (Object value) {
			switch (value) {
				case null:
					_writer.Write((byte)SerializedType.Null);
					break;
				case string s:
					_writer.Write((byte)SerializedType.String);
					_writer.Write(s);
					break;
				case bool b:
					_writer.Write((byte)SerializedType.Boolean);
					_writer.Write(b);
					break;
				case byte b8:
					_writer.Write((byte)SerializedType.Byte);
					_writer.Write(b8);
					break;
				case sbyte sb8:
					_writer.Write((byte)SerializedType.SByte);
					_writer.Write(sb8);
					break;
				case short i16:
					_writer.Write((byte)SerializedType.Int16);
					_writer.Write(i16);
					break;
				case ushort u16:
					_writer.Write((byte)SerializedType.UInt16);
					_writer.Write(u16);
					break;
				case int i32:
					_writer.Write((byte)SerializedType.Int32);
					_writer.Write(i32);
					break;
				case uint u32:
					_writer.Write((byte)SerializedType.UInt32);
					_writer.Write(u32);
					break;
				case long i64:
					_writer.Write((byte)SerializedType.Int64);
					_writer.Write(i64);
					break;
				case ulong u64:
					_writer.Write((byte)SerializedType.UInt64);
					_writer.Write(u64);
					break;
				case decimal d:
					_writer.Write((byte)SerializedType.Decimal);
					_writer.Write(d);
					break;
				case double db:
					_writer.Write((byte)SerializedType.Double);
					_writer.Write(db);
					break;
				case DateTime dt:
					_writer.Write((byte)SerializedType.DateTime);
					_writer.Write(dt.ToBinary());
					break;
				case Guid g:
					_writer.Write((byte)SerializedType.Guid);
					_writer.Write(g.ToByteArray());
					break;
				case IOwnedDataSerializable owned:
					_writer.Write((byte)SerializedType.OwnedData);
					_writer.Write(owned.GetType().AssemblyQualifiedName!);
					owned.SerializeOwnedData(this, null);
					break;
				default:
					throw new NotSupportedException(value.GetType().FullName);
			}
		}

		/// <summary>
		/// Renvoie les données écrites.
		/// </summary>
		public byte[] ToArray () {
			_writer.Flush();
			return _stream.ToArray();
		}

		public void Dispose () {
			_writer.Dispose();
		}
	}
}
