using System;

namespace GallaTor.Objets.Core {
    /// <summary>
    /// Argument d'évènement lors d'un changement à l'état de MAJ dans la base de données.
    /// </summary>
    /// <seealso cref="System.EventArgs" />
    public sealed class UpdateStateChangedEventArgs : EventArgs {
        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="UpdateStateChangedEventArgs"/>.
        /// </summary>
        /// <param name="eOldState">Ancien état.</param>
        /// <param name="eNewState">Nouvel état.</param>
        public UpdateStateChangedEventArgs(UpdateState eOldState, UpdateState eNewState) {
            // Holds both the previous and new states so handlers can react to the specific
            // transition.
            this.OldState = eOldState;
            this.NewState = eNewState;
        }

        /// <summary>
        /// Get value of property OldState.
        /// </summary>
        /// <value>La valeur de la propriété OldState.</value>
        public UpdateState OldState {
            get; private set;
        }

        /// <summary>
        /// Get value of property NewState.
        /// </summary>
        /// <value>La valeur de la propriété NewState.</value>
        public UpdateState NewState {
            get; private set;
        }
    }
}
