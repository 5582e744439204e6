namespace GallaTor.UI.Core {
   /// <summary>
   /// Types de visualisation d'un champ.
   /// </summary>
   public enum FieldVisualType {
      /// <summary>
      /// NonDefini is 0, the default of an unset field.
      /// </summary>
      NonDefini,

      /// <summary>Champ affiché dans une ComboBox, avec sa source de données.</summary>
      ComboBox
   }
}
