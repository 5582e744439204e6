namespace GallaTor.UI.Core {
   /// <summary>
   /// Modes de classement des valeurs d'un champ.
   /// </summary>
   public enum FieldSortMode {
      /// <summary>
      /// NonDefini is 0, the default of an unset field.
      /// </summary>
      NonDefini
   }
}
