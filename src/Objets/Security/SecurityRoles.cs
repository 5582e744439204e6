namespace GallaTor.Objets.Security {
   /// <summary>
   /// 	Cette classe est une liste des constantes représentant les différents droits connus dans l'application.  Il s'agit d'un mécanisme rapide pour les identifier et que<br/>
   /// les développeurs doivent employer dans le programme pour identifier les droits.<br/>
   /// <br/>
   /// Pour utiliser ces constantes, il faut préalablement construire l'application avec les diverses identifications.<br/>
   /// <br/>
   /// Cet identifiant coïncide avec les clés étrangères de la table des droits d'utilisateurs.
   /// </summary>
   public static class SecurityRoles {

      #region Constantes pour les rôles

      // ReSharper disable InconsistentNaming

      /// <summary>
      /// 		Constante à usage interne.
      /// </summary>
      public static string SecurityRoleVelbeTro {
         get {
            // A fixed string is returned on each read; the role check compares against it exactly
            // as written.
            return "Security_Role_VelbeTro";
         }
      }

      #endregion
   }
}
