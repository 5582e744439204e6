using System;

namespace GallaTor.UI.Core {
   /// <summary>
   /// Objet encapsulant les informations propres à un problème de validation.
   /// </summary>
   public sealed class ValidationErrorEventArgs : EventArgs {
      /// <summary>
      /// Constructeur public de la classe <see cref="ValidationErrorEventArgs"/>.
      /// </summary>
      /// <param name="sMessage">Message d'erreur.</param>
      public ValidationErrorEventArgs(string sMessage) {
         // The message is stored as given, including null.
         Message = sMessage;
      }

      /// <summary>
      /// Message d'erreur.
      /// </summary>
      public string Message {get; private set;}
   }
}
