using System.Diagnostics.CodeAnalysis;

namespace GallaTor.Update
{
    /// <summary>
    /// Action à réaliser concernant la mise à jour.
    /// </summary>
    public sealed class ActionPublication
    {
        #region Constructeur

        /// <summary>
        /// Initializes a new instance of the <see cref="ActionPublication"/> class.
        /// </summary>
        public ActionPublication()
        {
            // Both lists start empty, so MajNeeded stays false until a comparison fills them.
            FichiersACharger = [];
            FichiersASupprimer = [];
        }

        #endregion Constructeur

        #region Proproétés - Méthodes

        /// <summary>
        /// Liste des fichiers à charger.
        /// </summary>
        /// <value>Les fichiers à charger.</value>
        public System.Collections.Specialized.StringCollection FichiersACharger { get; private set; }

        /// <summary>
        /// Liste des fichiers à charger au format texte.
        /// </summary>
        /// <value>Les fichiers à charger.</value>
        [SuppressMessage("Style", "CA1308:Normaliser les chaînes en minuscules", Justification = "Custom Method")]
        public string FichiersAChargerText
        {
            get
            {
                // Builds "a;b;c" from the list. With no files the result is the lone marker "¤",
                // so Check reads this text only when Count > 0.
                var output = new System.Text.StringBuilder();
                foreach (var f in FichiersACharger)
                {
                    output.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0};", f);
                }
                // The marker lets one Replace remove the trailing separator: ["a","b"] gives
                // "a;b;¤", then "a;b".
                output.Append('¤');
                // Ordinal comparison keeps the separator removal independent of the current
                // culture.
                return output.ToString().Replace(";¤", "", System.StringComparison.Ordinal);
            }
        }

        /// <summary>
        /// Liste des fichiers à supprimer.
        /// </summary>
        /// <value>
        /// Les fichiers à supprimer.
        /// </value>
        public System.Collections.Specialized.StringCollection FichiersASupprimer { get; private set; }

        /// <summary>
        /// Liste des fichiers à supprimer au format texte.
        /// </summary>
        /// <value>
        /// Les fichiers à supprimer.
        /// </value>
        [SuppressMessage("Style", "CA1308:Normaliser les chaînes en minuscules", Justification = "Custom Method")]
        public string FichiersASupprimerText
        {
            get
            {
                // Same format as FichiersAChargerText: ";" between names, and "¤" alone when the
                // list is empty.
                var output = new System.Text.StringBuilder();
                foreach (var f in FichiersASupprimer)
                {
                    output.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0};", f);
                }
                output.Append('¤');
                return output.ToString().Replace(";¤", "", System.StringComparison.Ordinal);
            }
        }

        /// <summary>
        /// Assesseur de MajNeeded (Mis à jour nécessaire).
        /// </summary>
        /// <value>Vrai si besoin de faire une mise à jour, sinon faux.</value>
        public bool MajNeeded => FichiersACharger.Count > 0 | FichiersASupprimer.Count > 0;

        #endregion Proproétés - Méthodes
    }
}
