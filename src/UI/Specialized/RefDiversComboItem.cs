namespace GallaTor.UI.Specialized;

using GallaTor.UI.Core;

/// <summary>
/// Item des listes des divers données de références.
/// </summary>
public sealed class RefDiversComboItem : ComboItem<string, string>
{
    /// <summary>
    /// Creation d'une instance <see cref="RefDiversComboItem"/> en assignant une valeur et une description.
    /// </summary>
    /// <param name="refDivers">
    /// Instance de type <see cref="Objets.References.BaseRefDivers"/>.
    /// </param>
    public RefDiversComboItem(Objets.References.BaseRefDivers refDivers)
    {
        if (refDivers == null)
        {
            throw new ArgumentNullException(nameof(refDivers));
        }

        // ValRef becomes the value and LibRef the description, and the source object is kept
        // alongside them.
        this.InitValues(refDivers.ValRef, refDivers.LibRef, refDivers);
    }
}
