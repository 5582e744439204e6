namespace GallaTor.UI.Core {
   /// <summary>
   /// Types de messages affichés à l'utilisateur.
   /// </summary>
   public enum UserMessageType {
      /// <summary>Message d'information.</summary>
      Information,
      /// <summary>Message d'avertissement.</summary>
      Warning,
      /// <summary>Question posée à l'utilisateur.</summary>
      Question,
      /// <summary>Message d'erreur critique.</summary>
      Critical
   }
}
