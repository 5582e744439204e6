using System;

namespace GallaTor.Objets.Core {
    /// <summary>
    /// Argument d'évènement pour la validation des champs d'une entité.
    /// </summary>
    /// <seealso cref="System.EventArgs" />
    public sealed class ValidatingEventArgs : EventArgs {
        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="ValidatingEventArgs"/>.
        /// </summary>
        public ValidatingEventArgs() {
            // Validation passes by default; a handler has to set Validated to false to reject.
            this.Validated = true;
        }

        /// <summary>
        /// Get ou set value of property Validated.
        /// </summary>
        /// <value>La valeur de la propriété Validated.</value>
        public bool Validated { get; set; }
    }
}
