/*
 * Exception type for errors raised while loading data. It carries no state of its own, only the
 * message and inner exception from the three usual constructors, plus a private constructor for
 * deserialization.
 */
using System;
using System.Runtime.Serialization;
using GallaTor.Diagnostics;

namespace GallaTor.Objets.Core
{
    /// <summary>
    /// Classe d'exception permettant de retranscrire une erreur d'exécution lors d'un chargement de données.
    /// </summary>
    [Serializable()]
    public sealed class ObjectDataLoadException : Exception
    {
        #region Constructeurs
        public ObjectDataLoadException()
            : base()
        {
        }

        public ObjectDataLoadException(string message)
            : base(message)
        {
        }

        public ObjectDataLoadException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        #endregion

        #region Constructeurs (serialization)
        /// <summary>
        /// Private is enough here because the class is sealed, and the serialization runtime finds
        /// this constructor by reflection.
        /// </summary>
        private ObjectDataLoadException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion
    }
}
