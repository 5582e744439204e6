using System;

namespace GallaTor.Objets.Core {
    /// <summary>
    /// Argument d'évènement pour la mise à jours base de données d'une entité.
    /// </summary>
    /// <seealso cref="System.EventArgs" />
    public sealed class UpdatableDataEntityEventArgs : EventArgs {
        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="UpdatableDataEntityEventArgs"/>.
        /// </summary>
        /// <param name="entity"><see cref="UpdatableDataEntity"/>.</param>
        /// <exception cref="System.ArgumentNullException">entity</exception>
        public UpdatableDataEntityEventArgs(UpdatableDataEntity entity) {
            // The save action is derived from the entity's data state. Unchanged and any unlisted
            // state both map to NonDefini.
            this.Entity = entity ?? throw new ArgumentNullException(nameof(entity));
            switch (entity.DataState) {
                case DataState.Added:
                    SaveAction = SaveAction.Insert;
                    break;
                case DataState.Modified:
                    SaveAction = SaveAction.Update;
                    break;
                case DataState.Deleted:
                    SaveAction = SaveAction.Delete;
                    break;
                case DataState.Unchanged:
                    SaveAction = SaveAction.NonDefini;
                    break;
                default:
                    SaveAction = SaveAction.NonDefini;
                    break;
            }
        }

        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="UpdatableDataEntityEventArgs"/>.
        /// </summary>
        /// <param name="entity">Entité.</param>
        /// <param name="mode">Mode d'action pendant de la base de données.</param>
        internal UpdatableDataEntityEventArgs(UpdatableDataEntity entity, string mode) {
            // This constructor is not null-checked, unlike the public one. The mode is the
            // single-letter database code: "I" for insert, "U" for update, "D" for delete; null or
            // any other value gives NonDefini.
            this.Entity = entity;
            switch (mode ?? "") {
                case "I":
                    SaveAction = SaveAction.Insert;
                    break;
                case "U":
                    SaveAction = SaveAction.Update;
                    break;
                case "D":
                    SaveAction = SaveAction.Delete;
                    break;
                default:
                    SaveAction = SaveAction.NonDefini;
                    break;
            }
        }

        /// <summary>
        /// Get value of property Entity.
        /// </summary>
        /// <value>La valeur de la propriété Entity.</value>
        public UpdatableDataEntity Entity { get; private set; }

        /// <summary>
        /// Get value of property SaveAction.
        /// </summary>
        /// <value>La valeur de la propriété SaveAction.</value>
        public SaveAction SaveAction { get; private set; }
    }
}
