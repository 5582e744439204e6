using System;
using System.ComponentModel;
using GallaTor.Diagnostics;

namespace GallaTor.Objets.Core
{
    /// <summary>
    /// Représente les données relatives à l'évènement ListChanged des entités ou des collections d'entités.
    /// </summary>
    public sealed class EntityListChangedEventArgs : ListChangedEventArgs
    {
        #region Constructeurs
        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="listChangedType">Type de modification</param>
        /// <param name="newIndex">Nouvel index</param>
        /// <param name="elementIsProcessingDataMajSync">Indicateur positionné à "true" lorsque l'entité qui l'a déclenché est en cours de Mise à jour de données depuis le serveur</param>
        public EntityListChangedEventArgs(ListChangedType listChangedType, int newIndex, bool elementIsProcessingDataMajSync)
            : base(listChangedType, newIndex)
        {
            // Extra flag lets list listeners ignore changes triggered while an entity is
            // synchronising data from the server.
            ElementIsProcessingDataMajSync = elementIsProcessingDataMajSync;
        }

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="listChangedType">Type de modification</param>
        /// <param name="newIndex">Nouvel index</param>
        /// <param name="oldIndex">Ancien index</param>
        /// <param name="elementIsProcessingDataMajSync">Indicateur positionné à "true" lorsque l'entité qui l'a déclenché est en cours de Mise à jour de données depuis le serveur</param>
        public EntityListChangedEventArgs(ListChangedType listChangedType, int newIndex, int oldIndex, bool elementIsProcessingDataMajSync)
            : base(listChangedType, newIndex, oldIndex)
        {
            // Overload for moves, carrying both the old and new index along with the
            // synchronisation flag.
            ElementIsProcessingDataMajSync = elementIsProcessingDataMajSync;
        }

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="listChangedType">Type de modification</param>
        /// <param name="newIndex">Nouvel index</param>
        /// <param name="propDesc">Propriété modifiée</param>
        /// <param name="elementIsProcessingDataMajSync">Indicateur positionné à "true" lorsque l'entité qui l'a déclenché est en cours de Mise à jour de données depuis le serveur</param>
        public EntityListChangedEventArgs(ListChangedType listChangedType, int newIndex, PropertyDescriptor propDesc, bool elementIsProcessingDataMajSync)
            : base(listChangedType, newIndex, propDesc)
        {
            // Overload for a single property change on the item at the given index.
            ElementIsProcessingDataMajSync = elementIsProcessingDataMajSync;
        }

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="listChangedType">Type de modification</param>
        /// <param name="propDesc">Propriété modifiée</param>
        /// <param name="elementIsProcessingDataMajSync">Indicateur positionné à "true" lorsque l'entité qui l'a déclenché est en cours de Mise à jour de données depuis le serveur</param>
        public EntityListChangedEventArgs(ListChangedType listChangedType, PropertyDescriptor propDesc, bool elementIsProcessingDataMajSync)
            : base(listChangedType, propDesc)
        {
            // Overload for changes to the schema, which carry no index.
            ElementIsProcessingDataMajSync = elementIsProcessingDataMajSync;
        }
        #endregion

        #region EntityListChangedEventArgs Membres
        /// <summary>
        /// Indicateur positionné à "true" lorsque l'entité qui l'a déclenché est en cours de Mise à jour de données depuis le serveur
        /// </summary>
        public bool ElementIsProcessingDataMajSync
        {
            // Set only in the constructors, so the flag matches the state at the moment the event
            // was raised.
            get;
            private set;
        }
        #endregion
    }
}
