namespace GallaTor.Wrappers
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(Justification = "Couverture non nécessaire car il s'agit d'un Wrapper")]
    public sealed class DateTimeProvider : IDateTime
    {
        /// <summary>
        /// Date et heure locales courantes.
        /// </summary>
        public System.DateTime Now => System.DateTime.Now;
    }
}
