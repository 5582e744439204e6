namespace GallaTor.UI.Core {
   /// <summary>
   /// Encapsule les informations associées à la mise à jour d'un contrôle de progression.
   /// </summary>
   public sealed class ProgressInfo<T> {

      /// <summary>
      /// Constructeur public de la classe <see cref="ProgressInfo"/>.
      /// </summary>
      /// <param name="position">Position actuelle de la barre de progression</param>
      /// <param name="maximum">Maximum de la barre de progression</param>
      /// <param name="message">Message traduit du côté appelant.</param>
      /// <param name="entity">Entité associée au traitement en cours.</param>
      public ProgressInfo(int position, int maximum, string message, T entity) {
         // Position is not checked against Maximum; for example position 12 with maximum 10 is
         // stored as is, and the receiver must clamp it.
         Position = position;
         Maximum = maximum;
         Message = message;
         // Entity may be any value of T, including null or a default value, and is passed to the
         // receiver without being copied.
         Entity = entity;
      }

      /// <summary>
      /// Position actuelle de la barre de progression.
      /// </summary>
      public int Position { get; private set; }

      /// <summary>
      /// Maximum de la barre de progression.
      /// </summary>
      public int Maximum { get; private set; }

      /// <summary>
      /// Message traduit du côté appelant.
      /// </summary>
      public string Message { get; private set; }

      /// <summary>
      /// Entité associée au traitement en cours.
      /// </summary>
      public T Entity { get; private set; }
   }

   /// <summary>
   /// Encapsule les informations associées à la mise à jour d'un contrôle de progression.
   /// </summary>
   public sealed class ProgressInfo {

      /// <summary>
      /// Constructeur public de la classe <see cref="ProgressInfo"/>.
      /// </summary>
      /// <param name="position">Position actuelle de la barre de progression</param>
      /// <param name="maximum">Maximum de la barre de progression</param>
      /// <param name="message">Message traduit du côté appelant.</param>
      public ProgressInfo(int position, int maximum, string message){
         // Same unchecked triple as the generic form, for updates that carry no entity.
         Position = position;
         Maximum = maximum;
         Message = message;
      }

      /// <summary>
      /// Position actuelle de la barre de progression.
      /// </summary>
      public int Position {get; private set;}

      /// <summary>
      /// Maximum de la barre de progression. 
      /// </summary>
      public int Maximum { get; private set; }

      /// <summary>
      /// Message traduit du côté appelant.
      /// </summary>
      public string Message { get; private set; }
   }
}
