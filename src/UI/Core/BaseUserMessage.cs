using System;
using System.Diagnostics;
using GallaTor.Common;
using GallaTor.Extensions;

namespace GallaTor.UI.Core {
   /// <summary>
   /// Classe de base des objets 'message' que la classe <see cref="UserMessage"/> appelle.
   /// </summary>
   /// <remarks>
   /// Chaque message est inscrit dans le journal <see cref="InnerLogWriter"/>. Une implémentation
   /// d'écran redéfinit les méthodes virtuelles pour afficher les messages.
   /// </remarks>
   public abstract class BaseUserMessage {

      /// <summary>
      /// Journal dans lequel les messages sont inscrits.
      /// </summary>
      protected abstract BaseLogWriter InnerLogWriter { get; }

      /// <summary>
      /// Message de type 'information'.
      /// </summary>
      /// <param name="sTitre">Titre du message.</param>
      /// <param name="sMessage">Message à afficher.</param>
      /// <param name="args">Ensemble des paramètres de substitution.</param>
      public virtual void MessageInformation(string sTitre, string sMessage, params object[] args) {
         LoggerMessage(new UserMessageEventArgs(UserMessageType.Information, sTitre, sMessage, null, args));
      }

      /// <summary>
      /// Message de type 'avertissement'.
      /// </summary>
      /// <param name="sTitre">Titre du message.</param>
      /// <param name="sMessage">Message à afficher.</param>
      /// <param name="stack">Fil d'exécution de l'appelant.</param>
      /// <param name="args">Ensemble des paramètres de substitution.</param>
      public virtual void MessageWarning(string sTitre, string sMessage, StackTrace stack, params object[] args) {
         LoggerMessage(new UserMessageEventArgs(UserMessageType.Warning, sTitre, sMessage, stack, args));
      }

      /// <summary>
      /// Message de type 'critique'.
      /// </summary>
      /// <param name="sTitre">Titre du message.</param>
      /// <param name="sMessage">Message à afficher.</param>
      /// <param name="stack">Fil d'exécution de l'appelant.</param>
      /// <param name="args">Ensemble des paramètres de substitution.</param>
      public virtual void MessageCritical(string sTitre, string sMessage, StackTrace stack, params object[] args) {
         LoggerMessage(new UserMessageEventArgs(UserMessageType.Critical, sTitre, sMessage, stack, args));
      }

      /// <summary>
      /// Message de type 'question'. Personne ne répond dans un journal : la réponse est
      /// <see cref="UserMessageResponse.None"/>.
      /// </summary>
      /// <param name="questionType">Boutons à afficher sur le message.</param>
      /// <param name="sTitre">Titre du message.</param>
      /// <param name="sMessage">Message à afficher.</param>
      /// <param name="args">Ensemble des paramètres de substitution.</param>
      /// <returns>Réponse de l'utilisateur.</returns>
      public virtual UserMessageResponse MessageQuestion(MessageQuestionType questionType, string sTitre, string sMessage, params object[] args) {
         var e = new UserMessageEventArgs(questionType, sTitre, sMessage, args);
         LoggerMessage(e);
         return e.Reponse;
      }

      /// <summary>
      /// Message des exceptions.
      /// </summary>
      /// <param name="ex">Exception levée.</param>
      public virtual void MessageException(Exception ex) {
         LoggerMessage(new UserMessageEventArgs(UserMessageType.Critical, MessageQuestionType.Ok, ex.GetType().FullName, ex.Message, null, ex.ToString()));
      }

      /// <summary>
      /// Inscrit le message dans le journal : type et titre, texte formaté, puis le fil
      /// d'exécution ou le détail de l'exception s'il y en a un.
      /// </summary>
      /// <param name="e">Paramètres du message.</param>
      private void LoggerMessage(UserMessageEventArgs e) {
         InnerLogWriter.Logger(LogMode.NewLineWithHour, "{0} : {1}".ToFormatInvariant(e.TypeMessage, e.Titre));
         InnerLogWriter.Logger(LogMode.NewLineNoHour, e.Message);
         if (!string.IsNullOrWhiteSpace(e.Stack)) {
            InnerLogWriter.Logger(LogMode.NewLineNoHour, e.Stack.TrimEnd());
         }
         if (!string.IsNullOrWhiteSpace(e.DetailException)) {
            InnerLogWriter.Logger(LogMode.NewLineNoHour, e.DetailException);
         }
      }
   }
}
