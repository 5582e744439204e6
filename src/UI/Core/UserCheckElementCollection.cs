using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace GallaTor.UI.Core {

   /// <summary>
   /// Encapsule le contenu d'une liste d'éléments à cocher.
   /// </summary>
   public sealed class UserCheckElementCollection : Collection<UserCheckElement> {

      /// <summary>
      /// Ajoute un élément suivant à la dernière position de la liste.
      /// </summary>
      /// <param name="id">Identifiant unique du contenu associé à cet élément.</param>
      /// <param name="sLibelle">Libellé de l'élément à afficher.</param>
      public void Add(Guid id, string sLibelle) {
         // Elements added this way start checked because they use the two-argument constructor.
         Add(new UserCheckElement(id, sLibelle));
      }

      /// <summary>
      /// Ajoute un élément suivant à la dernière position de la liste.
      /// </summary>
      /// <param name="id">Identifiant unique du contenu associé à cet élément.</param>
      /// <param name="sLibelle">Libellé de l'élément à afficher.</param>
      /// <param name="bChecked">Indique si l'élément sera sélectionné.</param>
      public void Add(Guid id, string sLibelle, bool bChecked) {
         Add(new UserCheckElement(id, sLibelle, bChecked));
      }

      /// <summary>
      /// Renvoie l'identifiant du premier élément de la collection portant le libellé donné.
      /// </summary>
      /// <param name="sLibelle">Libellé de l'élément recherché.</param>
      /// <returns>Identifiant de l'élément trouvé, Guid.Empty s'il n'y a aucun élément.</returns>
      public Guid GetId(string sLibelle) {
         // Labels are compared with ordinal, case-sensitive equality, and when several elements
         // share a label only the first in list order counts.
         var ids = Items.Where(elt => elt.Libelle == sLibelle).Select(elt => elt.Id);
         // When no element matches, Guid.Empty is returned, which a caller cannot tell apart from
         // an element whose Id really is Guid.Empty.
         return ids.Any() ? ids.ElementAtOrDefault(0) : Guid.Empty;
      }

      /// <summary>
      /// Détermine si l'élément désigné par 'idElement' est sélectionné dans la liste.
      /// </summary>
      /// <param name="id">Identifiant unique du contenu associé à cet élément.</param>
      /// <returns>True si l'élément de la liste a une coche à côté, False s'il n'est pas sélectionné dans la liste.</returns>
      public bool GetChecked(Guid id) {
         // If two elements share an id, only the first one's state is consulted.
         var coches = Items.Where(elt => elt.Id == id).Select(elt => elt.Checked);
         // An unknown id reports false, the same result as an element that exists but is
         // unchecked.
         return coches.Any() && coches.ElementAtOrDefault(0);
      }

      /// <summary>
      /// Décoche tous les éléments de la liste.
      /// </summary>
      public void CheckNone() {
         // This only changes the stored state; a bound list control is not notified by this code.
         foreach (var elt in Items) {
            elt.Checked = false;
         }
      }

      /// <summary>
      /// Coche tous les éléments de la liste.
      /// </summary>
      public void CheckAll() {
         foreach (var elt in Items) {
            elt.Checked = true;
         }
      }
   }
}
