using System;
using System.Diagnostics;
using System.Resources;

namespace GallaTor.UI.Core {
   /// <summary>
   /// <para>
   /// Cette classe est l'objet employé pour afficher les messages et exceptions
   /// dans toutes les applications avec une simple fenêtre de Message.
   /// </para>
   /// <para>
   /// Cela signifie que dans les applications où l'on désire employer le présent projet,
   /// on doit instancier à un point d'entrée de
   /// l'application un objet pour effectuer chacun des différents types de message supporté
   /// </para>
   /// <para>
   /// La classe <see cref="LogFileUserMessage"/> fournit un exemple d'implémentation des messages
   /// </para>
   /// </summary>
   public sealed class UserMessage {

      /// <summary>
      /// Each slot starts null and is filled either by Initialize or, on first use, with a
      /// LogFileUserMessage, so messages go to the log until a screen implementation is supplied.
      /// </summary>
      private static BaseUserMessage s_MessageInfo;
      private static BaseUserMessage s_MessageWarning;
      private static BaseUserMessage s_MessageQuestion;
      private static BaseUserMessage s_MessageCritical;
      private static BaseUserMessage s_MessageException;

      /// <summary>
      /// The private constructor prevents instances; all access goes through the static members.
      /// </summary>
      private UserMessage() {
      }

      /// <summary>
      /// Permet d'initialiser les objets messages supportés par cette classe.
      /// </summary>
      /// <param name="msgInfo">Objet de représentation des messages de type <see cref="UserMessageType.Information"/>.</param>
      /// <param name="msgWarning">Objet de représentation des messages de type <see cref="UserMessageType.Warning"/>.</param>
      /// <param name="msgQuestion">Objet de représentation des messages de type <see cref="UserMessageType.Question"/>.</param>
      /// <param name="msgCritical">Objet de représentation des messages de type <see cref="UserMessageType.Critical"/>.</param>
      /// <param name="msgException">Objet de représentation des messages des exceptions.</param>
      public static void Initialize(BaseUserMessage msgInfo,
                                    BaseUserMessage msgWarning,
                                    BaseUserMessage msgQuestion,
                                    BaseUserMessage msgCritical,
                                    BaseUserMessage msgException) {
         // Any argument may be null; that slot then falls back to the log writer the first time it
         // is used. Calling Initialize again replaces all five slots.
         s_MessageInfo = msgInfo;
         s_MessageWarning = msgWarning;
         s_MessageQuestion = msgQuestion;
         s_MessageCritical = msgCritical;
         s_MessageException = msgException;
      }

      /// <summary>
      /// Message de type <see cref="UserMessageType.Information"/> de type 'information' avec
      /// un bouton [OK].
      /// </summary>
      /// <param name="sTitre">Titre du message.</param>
      /// <param name="sMessage">Message à afficher.</param>
      /// <param name="args">Ensemble des paramètres de substitution.</param>
      public static void MessageInformation(string sTitre, string sMessage, params object[] args) {
         // The fallback is created lazily and the check is not synchronised, so two threads
         // arriving together may each create their own instance.
         if (s_MessageInfo == null) {
            s_MessageInfo = new LogFileUserMessage();
         }
         s_MessageInfo.MessageInformation(sTitre, sMessage, args);
      }

      /// <summary>
      /// 	Message de type <see cref="UserMessageType.Warning"/> de type 'avertissement' avec
      /// un bouton [OK].
      /// </summary>
      /// <param name="sTitre">Titre du message.</param>
      /// <param name="sMessage">Message à afficher.</param>
      /// <param name="args">Ensemble des paramètres de substitution.</param>
      public static void MessageWarning(string sTitre, string sMessage, params object[] args) {
         if (s_MessageWarning == null) {
            s_MessageWarning = new LogFileUserMessage();
         }
         // StackTrace(1, true) skips this method's own frame, so the trace begins at the caller,
         // with file and line information where symbols are available.
         s_MessageWarning.MessageWarning(sTitre, sMessage, new StackTrace(1, true), args);
      }


      /// <summary>
      /// 	Message de type <see cref="UserMessageType.Critical"/> de type 'critique' avec
      /// un bouton [OK].
      /// </summary>
      /// <param name="sTitre">Titre du message.</param>
      /// <param name="sMessage">Message à afficher.</param>
      /// <param name="args">Ensemble des paramètres de substitution.</param>
      public static void MessageCritical(string sTitre, string sMessage, params object[] args) {
         if (s_MessageCritical == null) {
            s_MessageCritical = new LogFileUserMessage();
         }
         // Critical messages capture the caller's stack in the same way, while information and
         // question messages carry no stack.
         s_MessageCritical.MessageCritical(sTitre, sMessage, new StackTrace(1, true), args);
      }

      /// <summary>
      /// 	Message de type 'question'.
      /// </summary>
      /// <param name="questionType">Boutons à afficher sur le message.</param>
      /// <param name="sTitre">Titre du message.</param>
      /// <param name="sMessage">Message à afficher.</param>
      /// <param name="args">Ensemble des paramètres de substitution.</param>
      /// <returns>Réponse de l'utilisateur.</returns>
      public static UserMessageResponse MessageQuestion(MessageQuestionType questionType, string sTitre, string sMessage, params object[] args) {
         if (s_MessageQuestion == null) {
            s_MessageQuestion = new LogFileUserMessage();
         }
         // When only the log fallback is in place, the answer comes from LogFileUserMessage rather
         // than from a user.
         return s_MessageQuestion.MessageQuestion(questionType, sTitre, sMessage, args);
      }

      /// <summary>
      /// Message des exceptions.
      /// </summary>
      /// <param name="ex">Exception levée.</param>
      public static void MessageException(Exception ex) {
         if (s_MessageException == null) {
            s_MessageException = new LogFileUserMessage();
         }
         // Exceptions are passed on whole, without a captured stack or a title.
         s_MessageException.MessageException(ex);
      }
   }
}
