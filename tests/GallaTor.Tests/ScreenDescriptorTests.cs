/*
 * Checks the UI descriptor types: the field collection's Add overloads and their ComboBox rule,
 * the checkable element list, and the event-argument classes for status bar and user messages,
 * with their formatting and argument checks. Each test builds its own objects, and no state is
 * shared.
 */
using System.Diagnostics;
using GallaTor.UI.Core;
using Xunit;

namespace GallaTor.Tests;

public class ScreenDescriptorTests
{
    /// <summary>
    /// Both Add overloads are expected to raise exactly this text when a ComboBox field has no data
    /// source.
    /// </summary>
    private const string MessageComboSansSource = "Un champ de type ComboBox doit être ajouté avec sa source de données";

    [Fact]
    public void Colonnes_ComboBoxAvecSaSourceEtChampSimple()
    {
        var pays = new[] { "FRANCE", "BELGIQUE" };
        // The collection initializer calls Add. The (object) cast selects the overload that takes
        // a data source: a non-null source makes the field a ComboBox, and a null source leaves it
        // NonDefini.
        var champs = new DataFieldInfoCollection
        {
            { "Nom", 120, "Nom", false, true, FieldSortMode.NonDefini, FieldVisualType.NonDefini },
            { "Pays", 80, "Pays", false, false, FieldSortMode.NonDefini, (object)pays },
            { "Ville", 80, "Ville", true, false, FieldSortMode.NonDefini, FieldColorStyle.None, (object)null },
        };

        Assert.Equal(new[] { FieldVisualType.NonDefini, FieldVisualType.ComboBox, FieldVisualType.NonDefini },
            champs.Select(c => c.FieldVisualType));
        Assert.Same(pays, champs[1].ComboDataSource);
        // The expected values show that the fifth argument sets Frozen: Nom passes true and comes
        // back frozen.
        Assert.Equal(("Nom", 120, "Nom", true), (champs[0].Titre, champs[0].Width, champs[0].DataMember, champs[0].Frozen));
    }

    [Fact]
    public void ComboBoxSansSource_LeveArgumentException()
    {
        var champs = new DataFieldInfoCollection();

        var ex = Assert.Throws<ArgumentException>(() =>
            champs.Add("Pays", 80, "Pays", false, false, FieldSortMode.NonDefini, FieldVisualType.ComboBox));
        Assert.Equal(MessageComboSansSource, ex.Message);
        ex = Assert.Throws<ArgumentException>(() =>
            champs.Add("Pays", 80, "Pays", false, false, FieldSortMode.NonDefini, FieldColorStyle.None, FieldVisualType.ComboBox));
        Assert.Equal(MessageComboSansSource, ex.Message);
        Assert.Empty(champs);
    }

    [Fact]
    public void ListeACocher_GetIdGetCheckedCheckAllCheckNone()
    {
        Guid a = Guid.NewGuid(), b = Guid.NewGuid();
        // Two-argument entries are checked by default, and the third argument false leaves Paris
        // unchecked. Lyon appears twice.
        var liste = new UserCheckElementCollection { { a, "Lyon" }, { b, "Paris", false }, { Guid.NewGuid(), "Lyon" } };

        Assert.Equal(a, liste.GetId("Lyon"));   // premier élément portant ce libellé
        // The label lookup is case-sensitive, and a miss returns Guid.Empty rather than throwing.
        Assert.Equal(Guid.Empty, liste.GetId("lyon"));
        Assert.True(liste.GetChecked(a));   // coché par défaut
        Assert.False(liste.GetChecked(b));
        // An unknown id reads as unchecked instead of raising an error.
        Assert.False(liste.GetChecked(Guid.NewGuid()));

        liste.CheckAll();
        Assert.All(liste, e => Assert.True(e.Checked));
        liste.CheckNone();
        Assert.All(liste, e => Assert.False(e.Checked));
    }

    [Fact]
    public void BarreDeStatut_MessageFormatePuisRogneVideRefuse()
    {
        // The format is applied first and the result is trimmed afterwards, so the leading spaces
        // and the "  " argument at the end are removed. DoEvents defaults to true.
        var info = new StatusSetInfoEventArgs(2, "  {0} fichier(s) copié(s) {1}", 12, "  ");
        Assert.Equal(("12 fichier(s) copié(s)", 2, true), (info.Message, info.IconIndex, info.DoEvents));
        Assert.False(new StatusSetInfoEventArgs(0, "Prêt", false).DoEvents);

        // An empty message is rejected like a null one, with an ArgumentNullException naming
        // sMessage.
        Assert.Equal("sMessage", Assert.Throws<ArgumentNullException>(() => new StatusSetInfoEventArgs(0, "")).ParamName);
        Assert.Throws<ArgumentNullException>(() => new StatusSetInfoEventArgs(0, null, true));
    }

    [Fact]
    public void MessageUtilisateur_QuestionRefuseeParLeConstructeurSimpleMessageFormate()
    {
        var ex = Assert.Throws<ArgumentOutOfRangeException>(() =>
            new UserMessageEventArgs(UserMessageType.Question, "Titre", "Texte", new StackTrace()));
        Assert.Equal("msgType", ex.ParamName);

        // The arguments fill {0} and {1}. QuestionType defaults to Ok for non-question messages.
        var info = new UserMessageEventArgs(UserMessageType.Warning, "Copie", "{0} fichiers sur {1}", null, 3, 10);
        Assert.Equal(("3 fichiers sur 10", MessageQuestionType.Ok), (info.Message, info.QuestionType));
        // With no format arguments the text is left untouched, so the {0} placeholder survives.
        Assert.Equal("{0} sans argument", new UserMessageEventArgs(UserMessageType.Information, "T", "{0} sans argument", null).Message);

        var question = new UserMessageEventArgs(MessageQuestionType.YesNo, "Quitter", "Quitter {0} ?", "GallaTor");
        // The question constructor sets the type to Question and leaves Stack as an empty string,
        // not null.
        Assert.Equal((UserMessageType.Question, "Quitter GallaTor ?", ""), (question.TypeMessage, question.Message, question.Stack));
    }
}
