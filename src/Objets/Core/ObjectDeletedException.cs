using System;
using System.Runtime.Serialization;
using GallaTor.Extensions;

namespace GallaTor.Objets.Core
{
    /// <summary>
    /// Classe d'exception indiquant que l'objet manipulé a été supprimé.
    /// </summary>
    [Serializable()]
    public sealed class ObjectDeletedException : Exception
    {
        #region Constructeurs
        /// <summary>
        /// Standard exception constructors; the message in the two-string overload comes from the
        /// resource text.
        /// </summary>
        public ObjectDeletedException()
            : base()
        {
        }

        /// <summary>
        /// Constructeur avec message construit à partir du type parent et de l'identifiant de l'objet supprimé
        /// </summary>
        /// <param name="sParentType">Type parent de l'objet supprimé</param>
        /// <param name="sObjectId">Identifiant de l'objet supprimé</param>
        public ObjectDeletedException(string sParentType, string sObjectId)
            : base(CB_Objets_Core.ObjectDeletedException_New_Message.ToFormatInvariant(sParentType, sObjectId))
        {
        }

        public ObjectDeletedException(string message)
            : base(message)
        {
        }

        public ObjectDeletedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        #endregion

        #region Constructeurs (serialization)
        /// <summary>
        /// Private deserialisation constructor, allowed because the class is sealed.
        /// </summary>
        private ObjectDeletedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion
    }
}
