using System;
using System.Diagnostics;
using GallaTor.Extensions;

namespace GallaTor.UI.Core {

   /// <summary>
   /// <para>
   /// Cette classe est l'objet passé dans les paramètres du message.
   /// <para>
   /// Cet objet désigne les paramètres qui seront employés pour afficher n'importe quel 
   /// type de message supporté.
   /// </para>
   /// <para>
   /// Ce contient a aussi pour effet d'hériter de <b>System.EventArgs</b>, 
   /// ce qui permet d'utiliser les événements comme moyens de transfert d'informations 
   /// entre les différentes faces du logiciel.
   /// </para>
   /// </para>
   /// </summary>
   /// <remarks>
   /// Dans les applications ayant une interface graphique, simple à intégrer, il est
   /// coutume d'avoir oublié de séparer les couches procédurales des couches visuelles.
   /// Il en résulte un certain laxisme dans l'élaboration du code.
   /// Dès lors, les mesures ont été prises pour éviter quelque dommage potentiel.
   /// De la même façon, lorsque les applications ont atteint une certain masse critique ou d'avancement,
   /// vouloir séparer les composants visuels est un travail de Bénédictin qui doit
   /// passer par :
   /// <list type="bullet">
   /// <item>
   /// L'élaboration des interfaces qui centralisent les communications des formulaires.
   /// Notamment, pour la mise à jour de la Barre d'information.
   /// </item>
   /// <item>
   /// Les messages employés pour communiquer au niveau l'utilisateur lui-même.
   /// </item>
   /// </list>
   /// Ce travail d'ingénierie interne effectué, il ne reste plus qu'à travailler l'élaboration
   /// d'une bibliothèque de composants visuels portable, destinés aux tout-venants dans n'importe
   /// quelle application.
   /// </remarks>
   public sealed class UserMessageEventArgs {
      readonly string _message;
      readonly StackTrace _stack;
      readonly object[] _args;

      /// <summary>
      /// Constructeur public de la classe <see cref="UserMessageEventArgs"/>.
      /// </summary>
      /// <param name="msgType">Type de message à afficher.</param>
      /// <param name="sTitre">Titre du message.</param>
      /// <param name="sMessage">Message à afficher.</param>
      /// <param name="stack">Fil d'exécution au moment du message.</param>
      /// <param name="args">Paramètres de substitution du message.</param>
      public UserMessageEventArgs(UserMessageType msgType, string sTitre, string sMessage, StackTrace stack, params object[] args) {
         // Questions need a button set, which this signature cannot provide, so they must use the
         // question constructor instead.
         if (msgType == UserMessageType.Question) {
            throw new ArgumentOutOfRangeException("msgType", "Le constructeur UserMessageEventArgs(UserMessageType, string, string, StackTrace, params object[]) n'est pas valide pour un UserMessageType=UserMessageType.Question.");
         }
         TypeMessage = msgType;
         Titre = sTitre;
         _message = sMessage;
         _stack = stack;
         Reponse = UserMessageResponse.None;
         DetailException = string.Empty;
         // The arguments are kept and only applied when Message is read, so changing objects in
         // the array afterwards changes the text produced.
         _args = args;
         // Non-question messages default to the Ok button set.
         QuestionType = MessageQuestionType.Ok;
      }

      /// <summary>
      /// Constructeur public de la classe <see cref="UserMessageEventArgs"/>.
      /// </summary>
      /// <param name="questionType">Boutons à afficher sur le message.</param>
      /// <param name="sTitre">Titre du message.</param>
      /// <param name="sMessage">Message à afficher.</param>
      /// <param name="args">Paramètres de substitution du message.</param>
      public UserMessageEventArgs(MessageQuestionType questionType, string sTitre, string sMessage, params object[] args) {
         TypeMessage = UserMessageType.Question;
         Titre = sTitre;
         _message = sMessage;
         // Questions never carry a stack, so Stack returns an empty string for them.
         _stack = null;
         Reponse = UserMessageResponse.None;
         DetailException = string.Empty;
         _args = args;
         QuestionType = questionType;
      }

      /// <summary>
      /// Constructeur public de la classe <see cref="UserMessageEventArgs"/>.
      /// </summary>
      /// <param name="msgType">Type de message à afficher.</param>
      /// <param name="questionType">Boutons à afficher sur le message.</param>
      /// <param name="sTitre">Titre du message.</param>
      /// <param name="sMessage">Message à afficher.</param>
      /// <param name="stack">Fil d'exécution au moment du message.</param>
      /// <param name="detailException">Représentation littérale de l'exception.</param>
      /// <param name="args">Paramètres de substitution du message.</param>
      public UserMessageEventArgs(UserMessageType msgType, MessageQuestionType questionType,
                                  string sTitre, string sMessage, StackTrace stack, string detailException,
                                  params object[] args) {
         // This constructor does not check the combination of type and buttons, so any pairing
         // passed in is kept as given.
         TypeMessage = msgType;
         Titre = sTitre;
         _message = sMessage;
         _stack = stack;
         Reponse = UserMessageResponse.None;
         // DetailException is taken as given here and may be null, unlike the other constructors,
         // which set it to an empty string.
         DetailException = detailException;
         _args = args;
         QuestionType = questionType;
      }

      /// <summary>
      /// Type de message à afficher.
      /// </summary>
      public UserMessageType TypeMessage {
         get;
         private set;
      }

      /// <summary>
      /// Boutons affichés sur le message.
      /// </summary>
      public MessageQuestionType QuestionType {
         get;
         private set;
      }

      /// <summary>
      /// Titre du message.
      /// </summary>
      public string Titre {
         get;
         private set;
      }

      /// <summary>
      /// Message à afficher.
      /// </summary>
      public string Message {
         get {
            // Formatting is redone on every read, so each access formats the message again.
            return _message.ToFormat(_args);
         }
      }

      /// <summary>
      /// Représentation littérale de l'exception.
      /// </summary>
      internal string DetailException {
         get;
         private set;
      }

      /// <summary>
      /// Représentation littérale du fil d'exécution au moment du message (pour l'exception, notamment).
      /// </summary>
      public string Stack {
         get {
            // A missing stack reads as an empty string rather than null, so callers can
            // concatenate it directly.
            if (_stack == null) {
               return string.Empty;
            }
            return _stack.ToString();
         }
      }

      /// <summary>
      /// Réponse de l'utilisateur (pour les messages de type 'question').
      /// </summary>
      public UserMessageResponse Reponse {
         get;
         // This is the only mutable property; the message handler writes the user's answer here
         // for the caller to read back.
         set;
      }
   }
}
