namespace GallaTor.UI.Core {
   /// <summary>
   /// Boutons affichés sur un message.
   /// </summary>
   public enum MessageQuestionType {
      /// <summary>Un bouton [OK].</summary>
      Ok,
      /// <summary>Les boutons [Oui] et [Non].</summary>
      YesNo
   }
}
