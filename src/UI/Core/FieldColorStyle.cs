namespace GallaTor.UI.Core {
   /// <summary>
   /// Jeux de couleurs applicables à un champ.
   /// </summary>
   public enum FieldColorStyle {
      /// <summary>Aucun jeu de couleurs.</summary>
      None
   }
}
