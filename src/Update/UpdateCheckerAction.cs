namespace GallaTor.Update
{
    /// <summary>
    /// Action à réaliser par l'application après la vérification de mise à jour.
    /// </summary>
    public enum UpdateCheckerAction
    {
        /// <summary>Aucune action : l'application continue.</summary>
        NoAction,

        /// <summary>L'application doit se fermer pour laisser faire la mise à jour.</summary>
        ExitMainApp
    }
}
