namespace GallaTor.UI.Core {
   /// <summary>
   /// Contrat des objets qui communiquent avec l'interface utilisateur par des événements.
   /// </summary>
   public interface IUserInterfaceEvents {
   }
}
