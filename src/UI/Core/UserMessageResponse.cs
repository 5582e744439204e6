namespace GallaTor.UI.Core {
   /// <summary>
   /// Réponse de l'utilisateur à un message.
   /// </summary>
   public enum UserMessageResponse {
      /// <summary>Aucune réponse.</summary>
      None,
      /// <summary>Réponse [Oui].</summary>
      Yes,
      /// <summary>Réponse [Non].</summary>
      No
   }
}
