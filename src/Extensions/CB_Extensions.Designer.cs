namespace GallaTor.Extensions {
    using System;
    
    
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres choses, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class CB_Extensions {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CB_Extensions() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GallaTor.Extensions.CB_Extensions", typeof(CB_Extensions).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le motif contient des caractères non valides.
        /// </summary>
        internal static string Convert_PatternContainsIllegalCharacters {
            get {
                return ResourceManager.GetString("Convert_PatternContainsIllegalCharacters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur de conversion : le motif fourni est vide.
        /// </summary>
        internal static string Convert_PatternIsEmpty {
            get {
                return ResourceManager.GetString("Convert_PatternIsEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur lors de la création d&apos;un objet de type &apos;{0}&apos; : &quot;{1}&quot;.
        /// </summary>
        internal static string CreateInstance_TypeLoadException {
            get {
                return ResourceManager.GetString("CreateInstance_TypeLoadException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le fichier &apos;{0}&apos; n&apos;a pas été trouvé..
        /// </summary>
        internal static string GiveRessourceFile_FileNotFoundException {
            get {
                return ResourceManager.GetString("GiveRessourceFile_FileNotFoundException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur lors de l&apos;appel de la méthode &quot;{0}&quot; : &quot;{1}&quot;.
        /// </summary>
        internal static string LeftRight_ArgumentException {
            get {
                return ResourceManager.GetString("LeftRight_ArgumentException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur de conversion : le chiffre doit être compris entre 1 et 3999.
        /// </summary>
        internal static string ToChiffresRomains_OverflowException {
            get {
                return ResourceManager.GetString("ToChiffresRomains_OverflowException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur de conversion : la valeur &quot;{0}&quot; ne peut pas être transformer en DateTime.
        /// </summary>
        internal static string ToDateTime_InvalidCastException {
            get {
                return ResourceManager.GetString("ToDateTime_InvalidCastException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur de conversion : l&apos;entier doit être compris entre 1 et 9999 999.
        /// </summary>
        internal static string ToDepartementString_InvalidOperationException {
            get {
                return ResourceManager.GetString("ToDepartementString_InvalidOperationException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à jj.
        /// </summary>
        internal static string ToDurationString_DaysSchema {
            get {
                return ResourceManager.GetString("ToDurationString_DaysSchema", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à h:mm.
        /// </summary>
        internal static string ToDurationString_HoursSchema {
            get {
                return ResourceManager.GetString("ToDurationString_HoursSchema", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur de conversion : la valeur &quot;{0}&quot; ne peut pas être transformer en Int32.
        /// </summary>
        internal static string ToInt_InvalidCastException {
            get {
                return ResourceManager.GetString("ToInt_InvalidCastException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur lors de l&apos;appel de la méthode &quot;ToModulo&quot; : le divisor doit être diffèrent de 0..
        /// </summary>
        internal static string ToModulo_OverflowException {
            get {
                return ResourceManager.GetString("ToModulo_OverflowException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur inatendue lors de l&apos;appel de la fonction &quot;TrimUnnecessaryZeros&quot; : &quot;{0}&quot;. Pile d&apos;appel : &quot;{1}&quot;..
        /// </summary>
        internal static string TrimUnnecessaryZeros_InvalidOprerationException {
            get {
                return ResourceManager.GetString("TrimUnnecessaryZeros_InvalidOprerationException", resourceCulture);
            }
        }
    }
}
