using System;

namespace GallaTor.Model {
    /// <summary>
    /// Classe de base pour les objets simples de type POCO Obsolete: Deprecated!!! va être une classe.
    /// </summary>
    /// <remarks>
    /// POCO: Plain Old CLR (Common Language Runtime) Object, Obejt de type Ordinaire.
    /// </remarks>
    [Obsolete("Cette classe est obsolète et elle va être retirée dans une prochaine version")]
    public abstract class PocoBase : ICloneable {
        /// <summary>
        /// Constructeur protégé pour la ségrégation de l'instanciation
        /// </summary>
        protected PocoBase() {
        }

        #region Patron de conception Prototype
        ///<summary>
        ///Creates a new object that is a copy of the current instance.
        ///</summary>
        ///<returns>
        ///A new object that is a copy of this instance.
        ///</returns>
        public object Clone() => this.MemberwiseClone();
        #endregion
    }
}
