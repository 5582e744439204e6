namespace GallaTor.Objets.Security {
   /// <summary>
   /// Encapsule les info associées à un utilsateur.
   /// </summary>
   /// <remarks>
   /// Il s'agit d'un utilisateur qui peut retourner des valeurs pour les différents
   /// attributs attachés à une session Windows.  Il est utilisable
   /// pour toutes les applications Windows.
   /// </remarks>
   internal sealed class CoreUser : BaseUser {

      /// <summary>
      /// Constructeur public de la classe <see cref="CoreUser"/>.
      /// </summary>
      public CoreUser()
         : base(string.Empty, string.Empty) {
      }

      /// <summary>
      /// This plain session user is never treated as that account.
      /// </summary>
      protected override bool CheckIsVelbeTro() {
         return false;
      }

      /// <summary>
      /// This user never reports the home demo mode.
      /// </summary>
      protected override bool CheckIsRunningHome() {
         return false;
      }
   }
}
