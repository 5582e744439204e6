namespace GallaTor.Update
{
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class CB_Update
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CB_Update()
        {
        }

        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan is null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GallaTor.Update.CB_Update", typeof(CB_Update).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressource à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le fichier de configuration n&apos;existe pas : {0}.
        /// </summary>
        internal static string Publication_LoadXmlFile_ConfigNotExists
        {
            get
            {
                return ResourceManager.GetString("Publication_LoadXmlFile_ConfigNotExists", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le fichier de configuration n&apos;existe pas dans l&apos;archive de publication : {0}.
        /// </summary>
        internal static string Publication_LoadZipFile_ConfigFileNotExists
        {
            get
            {
                return ResourceManager.GetString("Publication_LoadZipFile_ConfigFileNotExists", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le fichier d&apos;archive n&apos;existe pas : {0}.
        /// </summary>
        internal static string Publication_LoadZipFile_ZipNotExists
        {
            get
            {
                return ResourceManager.GetString("Publication_LoadZipFile_ZipNotExists", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le dossier cible n&apos;existe pas : {0}.
        /// </summary>
        internal static string Publication_SaveFilesTo_DirNotExists
        {
            get
            {
                return ResourceManager.GetString("Publication_SaveFilesTo_DirNotExists", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le dossier de publication n&apos;existe pas : {0}.
        /// </summary>
        internal static string Publication_SaveFilesTo_PublishDirNotExists
        {
            get
            {
                return ResourceManager.GetString("Publication_SaveFilesTo_PublishDirNotExists", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Comparaison des configurations...
        /// </summary>
        internal static string UpdateChecker_Check_CompareConfig_LogMessage
        {
            get
            {
                return ResourceManager.GetString("UpdateChecker_Check_CompareConfig_LogMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Chargement de la configuration local...
        /// </summary>
        internal static string UpdateChecker_Check_LoadConfig_LogMessage
        {
            get
            {
                return ResourceManager.GetString("UpdateChecker_Check_LoadConfig_LogMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Chargement de la configuration de mise à jour et du programme...
        /// </summary>
        internal static string UpdateChecker_Check_LoadConfigMajProg_LogMessage
        {
            get
            {
                return ResourceManager.GetString("UpdateChecker_Check_LoadConfigMajProg_LogMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fait...
        /// </summary>
        internal static string UpdateChecker_Check_Ok
        {
            get
            {
                return ResourceManager.GetString("UpdateChecker_Check_Ok", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le fichier de référence n&apos;existe pas : {0}.
        /// </summary>
        internal static string UpdateChecker_Check_RefFileNotExists
        {
            get
            {
                return ResourceManager.GetString("UpdateChecker_Check_RefFileNotExists", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le dossier source n&apos;existe pas : {0}.
        /// </summary>
        internal static string UpdateChecker_Check_SourceDirNotExists
        {
            get
            {
                return ResourceManager.GetString("UpdateChecker_Check_SourceDirNotExists", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Execution du controleur de mise à jour...
        /// </summary>
        internal static string UpdateChecker_Check_Titel_LogMessage
        {
            get
            {
                return ResourceManager.GetString("UpdateChecker_Check_Titel_LogMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Extensions non définies.
        /// </summary>
        internal static string UpdateChecker_Check_UndefiniedExtensions
        {
            get
            {
                return ResourceManager.GetString("UpdateChecker_Check_UndefiniedExtensions", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le nom du programme n&apos;est pas défini.
        /// </summary>
        internal static string UpdateChecker_Check_UndefiniedProgram
        {
            get
            {
                return ResourceManager.GetString("UpdateChecker_Check_UndefiniedProgram", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une mise à jour est nécessaire, l&apos;application va donc se fermer afin de pouvoir correctement faire cette mise à jour...
        ///
        ///L&apos;application redémarrera après la mise à jour.
        /// </summary>
        internal static string UpdateChecker_Check_UpdateNeeded_Forced_Message
        {
            get
            {
                return ResourceManager.GetString("UpdateChecker_Check_UpdateNeeded_Forced_Message", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une mise à jour est nécessaire...
        /// </summary>
        internal static string UpdateChecker_Check_UpdateNeeded_LogMessage
        {
            get
            {
                return ResourceManager.GetString("UpdateChecker_Check_UpdateNeeded_LogMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mise à jour de l&apos;application.
        /// </summary>
        internal static string UpdateChecker_Check_UpdateNeeded_MessageTitel
        {
            get
            {
                return ResourceManager.GetString("UpdateChecker_Check_UpdateNeeded_MessageTitel", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une mise à jour est nécessaire, l&apos;application va donc se fermer afin de pouvoir correctement faire cette mise à jour...
        ///
        ///Voulez-vous lancer la mise à jour de l&apos;application ?
        ///
        ///L&apos;application redémarrera après la mise à jour.
        /// </summary>
        internal static string UpdateChecker_Check_UpdateNeeded_Optionnal_Message
        {
            get
            {
                return ResourceManager.GetString("UpdateChecker_Check_UpdateNeeded_Optionnal_Message", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;application est à jour !.
        /// </summary>
        internal static string UpdateChecker_Check_UpdateSuccess_LogMessage
        {
            get
            {
                return ResourceManager.GetString("UpdateChecker_Check_UpdateSuccess_LogMessage", resourceCulture);
            }
        }
    }
}
