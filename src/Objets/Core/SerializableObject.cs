/*
 * Lets a class serialize through ISerializable by packing all its state into one byte array. A
 * SerializationWriter builds that array, and it is stored in SerializationInfo under the type's
 * full name. Derived classes override InternalSerializeOwnedData and InternalDeserializeOwnedData,
 * call the base override, and write and read their fields in the same order. The base overrides
 * set flags, and GetObjectData and Deserialize throw SerializationException when the chain never
 * reached them, or when bytes are left unread. CopyCore reuses the same round trip to clone an
 * object.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security;
using GallaTor.Diagnostics;
using GallaTor.Extensions;
using GallaTor.FastSerializer;

namespace GallaTor.Objets.Core
{
    /// <summary>
    /// Classe de base des classes sérialisables
    /// </summary>
    [Serializable()]
    public abstract class SerializableObject : ISerializable
    {
        #region Membres
        /// <summary>
        /// Set only by the base InternalSerializeOwnedData and reset at the start of each
        /// GetObjectData. This detects an override chain that skipped calling base.
        /// </summary>
        [NonSerialized]
        private bool _hasReachedBaseSerialize = false;

        /// <summary>
        /// Same check for the read side, reset at the start of each Deserialize.
        /// </summary>
        [NonSerialized]
        private bool _hasReachedBaseDeserialize = false;
        #endregion

        #region Constructeurs
        protected SerializableObject()
            : base()
        {
        }
        #endregion

        #region Constructeurs (serialization)
        /// <summary>
        /// Constructeur de désérialisation
        /// </summary>
        /// <param name="info">Informations de sérialisation</param>
        /// <param name="context">Contexte de sérialisation</param>
        [Obsolete(DiagnosticId = "SYSLIB0051")]
        protected SerializableObject(SerializationInfo info, StreamingContext context)
            : this()
        {
            if (info == null) // context is allowed to be null
                throw new ArgumentNullException(nameof(info));

            // This runs inside the base constructor, before the bodies of derived constructors. A
            // derived constructor body that assigns a field therefore overwrites what was just
            // deserialized into it.
            Deserialize(info, context);
        }

        private void Deserialize(SerializationInfo info, StreamingContext context)
        {
            // The leftover check is recorded here and raised only after the reader is disposed and
            // the base-reached check has passed.
            bool bufferNotAllConsumed = false;

            _hasReachedBaseDeserialize = false;
            // The key is the runtime type's full name, as in GetObjectData. Data written by one
            // concrete type can only be read back as that same type; a missing key makes
            // SerializationInfo.GetValue throw.
            using (SerializationReader reader = new SerializationReader((byte[])info.GetValue(GetType().FullName ?? nameof(SerializableObject), typeof(byte[]))))
            {
                InternalDeserializeOwnedData(reader, context);
                // A nonzero remainder means the reads consumed fewer bytes than were written, for
                // example a field written by an override but never read back.
                if (reader.BytesRemaining != 0)
                    bufferNotAllConsumed = true;
            }

            // A skipped base call is reported before a byte mismatch, because it usually causes
            // the mismatch too.
            if (!_hasReachedBaseDeserialize)
            {
                throw new SerializationException(CB_Objets_Core.SerializationException_UnreachedDeserialisationProcess_SerializableObject.ToFormatInvariant(GetType().FullName));
            }

            if (bufferNotAllConsumed)
            {
                throw new SerializationException(CB_Objets_Core.SerializationException_BitsError.ToFormatInvariant(GetType().FullName));
            }
        }

#pragma warning disable CS0672
        /// <summary>
        /// Sérialise l'objet sous forme d'un tableau d'octets
        /// </summary>
        /// <param name="info">Informations de sérialisation</param>
        /// <param name="context">Contexte de sérialisation</param>
        [Obsolete(DiagnosticId = "SYSLIB0051")]
        [SecurityCritical]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null) // context is allowed to be null
                throw new ArgumentNullException(nameof(info));

            // Reset on every call so that a previous successful serialization cannot hide a broken
            // override chain.
            _hasReachedBaseSerialize = false;

            using (SerializationWriter writer = new SerializationWriter())
            {
                // Derived overrides call base first and then append their own fields. DataEntity,
                // for instance, adds five values after its base data, in the order its reader
                // expects.
                InternalSerializeOwnedData(writer, context);
                // The byte array is taken before the writer is disposed.
                info.AddValue(GetType().FullName ?? nameof(SerializableObject), writer.ToArray());
            }

            // By the time this exception is thrown, the value has already been added to info.
            if (!_hasReachedBaseSerialize)
            {
                throw new SerializationException(CB_Objets_Core.SerializationException_UnreachedSerialisationProcess_SerializableObject.ToFormatInvariant(GetType().FullName));
            }
        }
#pragma warning restore CS0672
        #endregion

        #region Méthodes protected
        /// <summary>
        /// Crée une copie de l'objet en passant par sa propre sérialisation
        /// </summary>
        /// <returns>La copie de l'objet</returns>
        protected SerializableObject CopyCore()
        {
            // The Clone context lets overrides tell a copy apart from other serialization.
            var info = new SerializationInfo(GetType(), new FormatterConverter());
            var context = new StreamingContext(StreamingContextStates.Clone);
            GetObjectData(info, context);
            // Non-public binding finds a private or protected (info, context) constructor. Each
            // concrete type must declare one, otherwise Activator throws MissingMethodException.
            return (SerializableObject)Activator.CreateInstance(GetType(), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { info, context }, null)!;
        }
        #endregion

        #region Méthodes internal
        /// <summary>
        /// CopyCore exposé comme membre internal
        /// </summary>
        /// <returns>La copie de l'objet</returns>
        internal SerializableObject GetCopy()
        {
            // Gives the rest of the assembly access to the protected copy routine.
            return CopyCore();
        }
        #endregion

        #region Méthodes de serialization protected
        /// <summary>
        /// Every override must call this base method. Writes must follow the same order as the
        /// reads in InternalDeserializeOwnedData.
        /// </summary>
        protected virtual void InternalSerializeOwnedData(SerializationWriter writer, object context)
        {
            if (writer == null)
                throw new ArgumentNullException(nameof(writer));

            // This is the flag GetObjectData checks after the override chain returns.
            _hasReachedBaseSerialize = true;
        }

        protected virtual void InternalDeserializeOwnedData(SerializationReader reader, object context)
        {
            if (reader == null)
                throw new ArgumentNullException(nameof(reader));

            // This is the flag Deserialize checks after the override chain returns.
            _hasReachedBaseDeserialize = true;
        }
        #endregion
    }
}
