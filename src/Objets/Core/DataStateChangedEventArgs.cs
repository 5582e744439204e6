using System;
using GallaTor.Diagnostics;

namespace GallaTor.Objets.Core
{
    /// <summary>
    /// Classe dérivée d'EventArgs, pour passer les paramètres de l'évènement du changement d'état des entité de données
    /// </summary>
    public sealed class DataStateChangedEventArgs : EventArgs
    {
        #region Constructeur
        /// <summary>
        /// Ancien état de la DataEntity
        /// </summary>
        public DataState OldState
        {
            // Set only in the constructor, so the old and new states stay fixed as the pair at the
            // time of the change.
            get;
            private set;
        }

        /// <summary>
        /// Nouvel état de la DataEntity
        /// </summary>
        public DataState NewState
        {
            get;
            private set;
        }

        /// <summary>
        /// Méthode constructeur
        /// </summary>
        /// <param name="eOldState">Ancien état de la DataEntity</param>
        /// <param name="eNewState">Nouvel état de la DataEntity</param>
        public DataStateChangedEventArgs(DataState eOldState, DataState eNewState)
        {
            OldState = eOldState;
            NewState = eNewState;
        }
        #endregion
    }
}
