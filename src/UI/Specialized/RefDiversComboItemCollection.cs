namespace GallaTor.UI.Specialized;

using GallaTor.UI.Core;

/// <summary>
/// Liste des <see cref="RefDiversComboItem"/>.
/// </summary>
public sealed class RefDiversComboItemCollection : ComboItemCollection<string, string, RefDiversComboItem>
{
    /// <summary>
    /// Creation d'une instance de liste de <see cref="RefDiversComboItem"/>.
    /// </summary>
    public RefDiversComboItemCollection()
        : base(false)
    {
    }

    /// <summary>
    /// Creation d'une instance de liste de <see cref="RefDiversComboItem"/>.
    /// </summary>
    /// <param name="items">
    /// Liste de <see cref="RefDiversComboItem"/> servant de source pour remplir la collection.
    /// </param>
    public RefDiversComboItemCollection(IEnumerable<RefDiversComboItem> items)
        : base(false, items)
    {
    }

    /// <summary>
    /// Ajouter une valeur <see cref="string"/> et une description <see cref="string"/>.
    /// </summary>
    /// <param name="ref">Instance de type <see cref="Objets.References.BaseRefDivers"/>.</param>
    public new void Add(Objets.References.BaseRefDivers @ref)
    {
        if (@ref == null)
        {
            throw new ArgumentNullException(nameof(@ref));
        }

        // Bypasses the base Add and wraps the reference in a RefDiversComboItem.
        base.InnerAdd(new RefDiversComboItem(@ref));
    }
}
