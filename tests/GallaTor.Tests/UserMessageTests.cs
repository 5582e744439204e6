/*
 * Checks the static UserMessage facade. Without handlers, every kind of message is written to the
 * program log, which LogDuProgramme captures, and a question answers None. Handlers passed to
 * Initialize receive the messages instead. Initialize with nulls resets the static state, and it
 * is called in finally so a failing assertion cannot leave handlers installed for later tests.
 */
using GallaTor.Common;
using GallaTor.UI.Core;
using Xunit;

namespace GallaTor.Tests;

public class UserMessageTests
{
    /// <summary>
    /// Continuation lines of a log entry are indented by 20 spaces.
    /// </summary>
    private static readonly string Marge = new string(' ', 20);

    [Fact]
    public void SansInitialize_ChaqueMessageArriveDansLeLog()
    {
        UserMessage.Initialize(null, null, null, null, null);
        var log = new LogDuProgramme();

        UserMessage.MessageInformation("Info", "Valeur {0}", 1);
        UserMessage.MessageWarning("Attention", "Valeur {0}", 2);
        UserMessage.MessageCritical("Grave", "Valeur {0}", 3);
        var reponse = UserMessage.MessageQuestion(MessageQuestionType.YesNo, "Question", "Continuer ?");
        UserMessage.MessageException(new InvalidOperationException("panne"));

        Assert.Equal(UserMessageResponse.None, reponse);
        string texte = log.Ajout;
        Assert.Contains(" - Information : Info\n" + Marge + "Valeur 1\n", texte);
        // Warning and critical entries are expected to carry the call stack, starting at the test
        // method that raised the message.
        Assert.Contains(" - Warning : Attention\n" + Marge + "Valeur 2\n" + Marge + "   at " + typeof(UserMessageTests).FullName + "." + nameof(SansInitialize_ChaqueMessageArriveDansLeLog), texte);
        Assert.Contains(" - Critical : Grave\n" + Marge + "Valeur 3\n" + Marge + "   at " + typeof(UserMessageTests).FullName, texte);
        Assert.Contains(" - Question : Question\n" + Marge + "Continuer ?\n", texte);
        // An exception is logged as Critical, with its type name as the title, then its message,
        // then its full ToString text.
        Assert.Contains(" - Critical : System.InvalidOperationException\n" + Marge + "panne\n" + Marge + "System.InvalidOperationException: panne", texte);
    }

    [Fact]
    public void AvecInitialize_LesObjetsDonnesRecoiventLesMessages()
    {
        var ecran = new MessagesEcran();
        // The same object fills all five roles, so the warning goes to its own log rather than the
        // program log.
        UserMessage.Initialize(ecran, ecran, ecran, ecran, ecran);
        try
        {
            UserMessage.MessageWarning("Attention", "Valeur {0}", 2);
            var reponse = UserMessage.MessageQuestion(MessageQuestionType.YesNo, "Question", "Continuer ?");

            Assert.Equal(UserMessageResponse.Yes, reponse);
            Assert.Contains(" - Warning : Attention\n" + Marge + "Valeur 2", ecran.Log.Texte);
        }
        finally
        {
            UserMessage.Initialize(null, null, null, null, null);
        }
    }

    /// <summary>
    /// Implémentation « écran » de l'application : son propre journal, et l'utilisateur répond Oui.
    /// </summary>
    private sealed class MessagesEcran : BaseUserMessage
    {
        public TestLogWriter Log { get; } = new TestLogWriter();

        protected override BaseLogWriter InnerLogWriter => Log;

        public override UserMessageResponse MessageQuestion(MessageQuestionType questionType, string sTitre, string sMessage, params object[] args)
        {
            // The base call writes the question to the log before Yes is returned.
            base.MessageQuestion(questionType, sTitre, sMessage, args);
            return UserMessageResponse.Yes;
        }
    }
}
