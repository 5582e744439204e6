using System;

namespace GallaTor.Hosting {
    /// <summary>
    /// Exception pour signaler l'injection de contrôle non initialisé
    /// </summary>
    /// <seealso cref="System.Exception" />
    public sealed class DIMissingInitialisationException : Exception {
        /// <summary>
        /// Initializes a new instance of the <see cref="DIMissingInitialisationException"/> class.
        /// </summary>
        DIMissingInitialisationException() : base("Le fournisseur de services pour accéder à l'injection de dépendances n'a pas été initialisé.") { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DIMissingInitialisationException"/> class.
        /// </summary>
        /// <param name="objectName">Name of the object.</param>
        DIMissingInitialisationException(string objectName) : base("Le fournisseur de services pour accéder à l'injection de dépendances de l'objet <" + objectName + "> n'a pas été initialisé.") { }

        /// <summary>
        /// Throws if the DI provider is null.
        /// </summary>
        /// <exception cref="DIMissingInitialisationException">Thrown if DI provider is null.</exception>
        public static void ThrowIfNull(IServiceProvider? serviceProvider) {
            // Reports a DI provider that was never set up, for example when
            // LegacyAppContext.SetContext was not called before use.
            if (serviceProvider == null) {
                throw new DIMissingInitialisationException();
            }
        }

        /// <summary>
        /// Throws if the DI provider is null.
        /// </summary>
        /// <exception cref="DIMissingInitialisationException">Thrown if DI provider is null.</exception>
        public static void ThrowIfNull(IServiceProvider? serviceProvider, string objectName) {
            // Same check as above, but the message names the object that needed the provider.
            if (serviceProvider == null) {
                throw new DIMissingInitialisationException(objectName);
            }
        }
    }
}
