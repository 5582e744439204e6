using System;
using System.Runtime.Serialization;
using System.Security;
using GallaTor.Extensions;

namespace GallaTor.Objets.Core {
    /// <summary>
    /// Exception générique pendant un mise à jours des <typeparamref name="T"/> dans la base de données.
    /// </summary>
    /// <typeparam name="T">Object qui est traité.</typeparam>
    /// <seealso cref="System.Exception" />
    [Serializable]
    public sealed class UpdateEntityCollectionException<T> : Exception where T : BaseEntity {
        /// <summary>
        /// Message.
        /// </summary>
        private string _message;

        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="UpdateEntityCollectionException{T}"/>.
        /// </summary>
        /// <param name="info">Information de désérialisation.</param>
        /// <param name="context">Contexte du flux de sérialisation.</param>
        UpdateEntityCollectionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The message is stored as its own serialization entry so that a message built later
            // by InitializeMessage survives serialization. GetObjectData must write the entry
            // under the same "message" key.
            _message = info == null ? base.Message : info.GetString("message");
        }

        /// <summary>
        /// Sauvegarde les informations du flux de sérialisation pour cet objet.
        /// </summary>
        /// <param name="info">Information de sérialisation.</param>
        /// <param name="context">Context d'exécution du flux de sérialisation.</param>
        public override void GetObjectData(SerializationInfo? info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Stores the current message, which may have been replaced after construction, under
            // the key the deserialization constructor reads.
            info?.AddValue("message", _message);
        }

        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="UpdateEntityCollectionException{T}"/>.
        /// </summary>
        public UpdateEntityCollectionException() {
            // The message is copied from the base so Message returns it until InitializeMessage
            // replaces it.
            _message = base.Message;
        }

        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="UpdateEntityCollectionException{T}"/>.
        /// </summary>
        /// <param name="message">Message d'erreur.</param>
        public UpdateEntityCollectionException(string message)
            : base(message)
        {
            _message = base.Message;
        }

        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="UpdateEntityCollectionException{T}"/>.
        /// </summary>
        /// <param name="message">Message d'erreur.</param>
        /// <param name="innerException">Exception interne.</param>
        public UpdateEntityCollectionException(string message, Exception? innerException)
            : base(message, innerException)
        {
            _message = base.Message;
        }

        /// <summary>
        /// Gets a message that describes the current exception.
        /// </summary>
        /// <returns>
        /// Message d'erreur.
        /// </returns>
        public override string Message => _message;

        /// <summary>
        /// Intialise l'exception pour le message.
        /// </summary>
        /// <param name="itemUpdating"> Élément qui a été modifié.</param>
        /// <param name="action">Action sur l'objet.</param>
        public void InitializeMessage(T itemUpdating, ActionRealiseSurObjet action) {
            // The action name is placed into one of four resource messages. The choice depends on
            // whether the item is null and whether the action is Ajout; the item's full type name
            // and ObjectId are added only when the item is present.
            string actionToString = Enum.GetName(typeof(ActionRealiseSurObjet), action);

            if (itemUpdating == null) {
                _message = (action == ActionRealiseSurObjet.Ajout) ? CB_Objets_Core.UpdateEntityCollectionException_InitializeMessage_Message1.ToFormatInvariant(actionToString) : CB_Objets_Core.UpdateEntityCollectionException_InitializeMessage_Message2.ToFormatInvariant(actionToString);
            }
            else {
                _message = (action == ActionRealiseSurObjet.Ajout) ? CB_Objets_Core.UpdateEntityCollectionException_InitializeMessage_Message3.ToFormatInvariant(actionToString, itemUpdating.GetType().FullName, itemUpdating.ObjectId) : CB_Objets_Core.UpdateEntityCollectionException_InitializeMessage_Message4.ToFormatInvariant(actionToString, itemUpdating.GetType().FullName, itemUpdating.ObjectId);
            }
        }
    }
}
