namespace GallaTor.Wrappers
{
    /// <summary>
    /// Horloge, pour pouvoir remplacer la date et l'heure courantes.
    /// </summary>
    public interface IDateTime
    {
        /// <summary>
        /// Date et heure locales courantes.
        /// </summary>
        System.DateTime Now { get; }
    }
}
