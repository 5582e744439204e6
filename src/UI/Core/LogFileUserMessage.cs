namespace GallaTor.UI.Core {
   /// <summary>
   /// LogFileUserMessage implémente un objet 'message' destiné aux simples fichiers journaux.
   /// </summary>
   /// <note type="note" title="Note">
   /// En fait, ces messages-là ne sont destinés à la vue de personne.  Ces messages-là vont directement dans le fichier journal ben inscrits.
   /// Certaines applications ont des composants d'application qui doivent afficher des messages à l'éditeur, mais qui ne sont pas
   /// exaltement des interface utilisateur, car on peut utiliser la classe statique <see cref="UserMessage"/>.
   /// On utilise plutôt cette classe-là.
   /// </note>
   public sealed class LogFileUserMessage : BaseUserMessage {
      /// <summary>
      /// Every instance writes through the shared MessageLogger.LogWriter, so messages from all
      /// LogFileUserMessage objects end up in the same log.
      /// </summary>
      protected override GallaTor.Common.BaseLogWriter InnerLogWriter {
         get { return GallaTor.Common.MessageLogger.LogWriter; }
      }
   }
}
