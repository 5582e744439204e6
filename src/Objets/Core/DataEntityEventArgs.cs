using System;
using GallaTor.Diagnostics;

namespace GallaTor.Objets.Core
{
    /// <summary>
    /// Classe dérivée d'EventArgs, pour passer l'entité de données concernée par un évènement
    /// </summary>
    public sealed class DataEntityEventArgs : EventArgs
    {
        #region Constructeur
        /// <summary>
        /// Entité concernée par l'évènement
        /// </summary>
        public DataEntity Entity
        {
            // Set only in the constructor; a null entity is accepted without a check.
            get;
            private set;
        }

        /// <summary>
        /// Méthode constructeur
        /// </summary>
        /// <param name="entity">Entité concernée par l'évènement</param>
        public DataEntityEventArgs(DataEntity entity)
        {
            Entity = entity;
        }
        #endregion
    }
}
