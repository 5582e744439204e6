using System;

namespace GallaTor.UI.Core {

   /// <summary>
   /// Encapsule un élément d'une liste à cocher, telle qu'un CheckedListBox :
   /// <list>
   /// <item>
   /// L'identifiant et le libellé de l'élément,
   /// </item>
   /// <item>
   /// L'état de sa case à cocher et sa position dans la liste.
   /// </item>
   /// </list>
   /// </summary>
   public sealed class UserCheckElement {

      /// <summary>
      /// Constructeur public de la classe <see cref="UserCheckElement"/>.
      /// </summary>
      /// <param name="id">Identifiant unique du contenu associé à cet élément.</param>
      /// <param name="sLibelle">Libellé de l'élément à afficher.</param>
      public UserCheckElement(Guid id, string sLibelle) {
         Id = id;
         Libelle = sLibelle;
         // An element built without an explicit state starts checked, not unchecked.
         Checked = true;
      }

      /// <summary>
      /// Constructeur public de la classe <see cref="UserCheckElement"/>.
      /// </summary>
      /// <param name="id">Identifiant unique du contenu associé à cet élément.</param>
      /// <param name="sLibelle">Libellé de l'élément à afficher.</param>
      /// <param name="bChecked">Etat de la case à cocher de cet élément.</param>
      public UserCheckElement(Guid id, string sLibelle, bool bChecked) {
         Id = id;
         Libelle = sLibelle;
         // IndexInList is not set by either constructor and stays 0 until the caller assigns it.
         Checked = bChecked;
      }

      /// <summary>
      /// Identifiant unique du contenu associé à cet élément.
      /// </summary>
      public Guid Id { get; private set; }

      /// <summary>
      /// Libellé de l'élément à afficher.
      /// </summary>
      public string Libelle { get; set; }

      /// <summary>
      /// Etat de sélection de l'élément de liste.
      /// </summary>
      public bool Checked { get; set; }

      /// <summary>
      /// Indice de l'élément dans la liste.
      /// </summary>
      public int IndexInList { get; set; }
   }
}
