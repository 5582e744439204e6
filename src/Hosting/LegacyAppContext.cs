using System;

namespace GallaTor.Hosting {
    /// <summary>
    /// Centralised application context for legacy code (DAO, etc.)
    /// </summary>
    public static class LegacyAppContext {
        /// <summary>
        /// Gets the configured service provider.
        /// </summary>
        public static IServiceProvider? Services { get; private set; }

        /// <summary>
        /// Called once by the host or tests.
        /// </summary>
        public static void SetContext(IServiceProvider? provider) {
            // The last call wins. Passing null clears the provider, and later ThrowIfNull checks
            // on it will then throw.
            Services = provider;
        }
    }
}
