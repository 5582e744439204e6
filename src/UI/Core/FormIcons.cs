namespace GallaTor.UI.Core {
   /// <summary>
   /// Icônes associées aux messages.
   /// </summary>
   public enum FormIcons {
      /// <summary>
      /// NonDefini is 0, the default of an unset field.
      /// </summary>
      NonDefini
   }
}
