/*
 * Drives the update checker against a real temp tree. The constructor publishes "app", the update
 * program included, as a zip catalogue with every extension. It also builds a "local" folder that
 * differs from app: a.dll is older, sub/b.dll is missing, c.dll is extra and trace.log is ignored.
 * Verificateur fixes the checker's settings and points it at local. Check reads the archive,
 * compares the two trees, and either copies the update program with its argument file or does
 * nothing. UserMessage is static, so it is reset on entry and in Dispose, and un-handled messages
 * reach the program log. File masks are also converted to regular expressions and checked.
 */
using System.IO.Abstractions;
using GallaTor.Common;
using GallaTor.Extensions;
using GallaTor.UI.Core;
using GallaTor.Update;
using Xunit;

namespace GallaTor.Tests;

public class UpdateCheckerTests : IDisposable
{
    private readonly FileSystem _fs = new FileSystem();
    private readonly string _racine = Directory.CreateTempSubdirectory().FullName;
    private readonly IFileInfo _archive;

    public UpdateCheckerTests()
    {
        // Resetting to null handlers sends messages to the program log and makes questions answer
        // None, whatever an earlier test left behind.
        UserMessage.Initialize(null, null, null, null, null);
        // L'application publiée, avec son programme de mise à jour.
        Ecrire("app/a.dll", "v2");
        Ecrire("app/sub/b.dll", "B");
        Ecrire("app/Majeur.exe", "majeur");
        Directory.CreateDirectory(Path.Combine(_racine, "app/publish"));
        // Majeur.exe is part of the publication, so the checker can copy it to the local folder.
        new Publication("Mon Appli").SaveFilesToZip(_fs.DirectoryInfo.New(Path.Combine(_racine, "app")), ["[ALL-EXTENSIONS]"], _fs.DirectoryInfo.New(Path.Combine(_racine, "app/publish")));
        _archive = _fs.FileInfo.New(Path.Combine(_racine, "app/Mon Appli_Update.zip"));
        // Le poste local : a.dll ancienne, b.dll absente, c.dll en trop, trace.log ignoré.
        Ecrire("local/a.dll", "v1");
        Ecrire("local/c.dll", "C");
        Ecrire("local/trace.log", "T");
    }

    public void Dispose()
    {
        UserMessage.Initialize(null, null, null, null, null);
        Directory.Delete(_racine, true);
    }

    private void Ecrire(string chemin, string contenu)
    {
        string complet = Path.Combine(_racine, chemin);
        Directory.CreateDirectory(Path.GetDirectoryName(complet)!);
        File.WriteAllText(complet, contenu);
    }

    private Verificateur Nouveau(string nom = "Mon Appli", bool force = true) =>
        new Verificateur(nom, _fs.DirectoryInfo.New(Path.Combine(_racine, "app")), _fs.DirectoryInfo.New(Path.Combine(_racine, "local")), force);

    /// <summary>
    /// Splash is an empty IDisposable passed as the third base argument.
    /// </summary>
    private sealed class Verificateur(string nom, IDirectoryInfo source, IDirectoryInfo local, bool force) : BaseUpdateChecker(nom, source, new Splash())
    {
        protected override string UpdateProgramName => "Majeur.exe";
        protected override string UpdateConfigFileName => "Majeur.cfg";
        protected override bool ForceToUpdate => force;
        protected override IEnumerable<string> IgnorePathOrExt => ["*.log"];
        /// <summary>
        /// RunUpdateProg false prepares the update program and its arguments but does not start it.
        /// </summary>
        protected override bool RunUpdateProg => false;
        protected override bool IsUnitTesting => true;
        protected override IDirectoryInfo LocalBaseDirectory => local;
    }

    private sealed class Splash : IDisposable
    {
        public void Dispose() { }
    }

    [Fact]
    public void MiseAJourNecessaire_EcritLesArgumentsDuProgrammeDeMiseAJour()
    {
        var log = new LogDuProgramme();

        // force defaults to true, so no question is asked and the update goes ahead.
        var action = Nouveau().Check(_archive);

        Assert.Equal(UpdateCheckerAction.ExitMainApp, action);
        Assert.Equal("majeur", File.ReadAllText(Path.Combine(_racine, "local/Majeur.exe")));
        string[] arguments = File.ReadAllText(Path.Combine(_racine, "local/Majeur.cfg")).Split(' ');
        string sep = Path.DirectorySeparatorChar.ToString();
        // The space in "Mon Appli" is expected as ¤ and ".exe" is appended, which keeps the file
        // split on spaces to exactly four arguments.
        Assert.Equal("/A:Mon¤Appli.exe", arguments[0]);
        // /D: is the source folder with a trailing separator.
        Assert.Equal("/D:" + Path.Combine(_racine, "app") + sep, arguments[1]);
        // The three-character switch is cut off, and the list of files to update, separated by
        // ';', is sorted because its order is not fixed. trace.log is absent because of the *.log
        // mask.
        Assert.Equal([sep + "a.dll", sep + "sub" + sep + "b.dll"], arguments[2].Substring(3).Split(';').Order());
        // /S: lists the local-only file c.dll.
        Assert.Equal("/S:" + sep + "c.dll", arguments[3]);
        Assert.Equal(4, arguments.Length);
        Assert.Contains(" - Warning : Mise à jour de l'application", log.Ajout);
    }

    [Fact]
    public void MiseAJourProposee_ContinueSansReponseEtSArreteSurNon()
    {
        var log = new LogDuProgramme();

        Assert.Equal(UpdateCheckerAction.ExitMainApp, Nouveau(force: false).Check(_archive));
        Assert.Contains(" - Question : Mise à jour de l'application", log.Ajout);

        UserMessage.Initialize(null, null, new ReponseNon(), null, null);
        Assert.Equal(UpdateCheckerAction.NoAction, Nouveau(force: false).Check(_archive));
    }

    [Fact]
    public void AJour_NeFaitRien()
    {
        // These steps make local identical to app apart from the ignored trace.log.
        File.Delete(Path.Combine(_racine, "local/c.dll"));
        File.WriteAllText(Path.Combine(_racine, "local/a.dll"), "v2");
        Ecrire("local/sub/b.dll", "B");
        var log = new LogDuProgramme();
        var verificateur = Nouveau();

        Assert.Equal(UpdateCheckerAction.NoAction, verificateur.Check(_archive));

        // ActionFromLastCheck records that no update was needed, and no argument file is written.
        Assert.False(verificateur.ActionFromLastCheck!.MajNeeded);
        Assert.False(File.Exists(Path.Combine(_racine, "local/Majeur.cfg")));
        Assert.Contains("    > L'application est à jour !", log.Ajout);
    }

    [Fact]
    public void ArchiveProgrammeOuSourceAbsents_LeventInvalidOperationException()
    {
        string absente = Path.Combine(_racine, "absente.zip");
        Assert.Equal("Le fichier de référence n'existe pas : " + absente,
            Assert.Throws<InvalidOperationException>(() => Nouveau().Check(_fs.FileInfo.New(absente))).Message);
        Assert.Equal("Le nom du programme n'est pas défini",
            Assert.Throws<InvalidOperationException>(() => Nouveau(nom: "").Check(_archive)).Message);
        // After app is moved, the archive is found at its new path but the checker's source folder
        // is gone.
        Directory.Move(Path.Combine(_racine, "app"), Path.Combine(_racine, "ailleurs"));
        Assert.StartsWith("Le dossier source n'existe pas : ",
            Assert.Throws<InvalidOperationException>(() => Nouveau().Check(_fs.FileInfo.New(Path.Combine(_racine, "ailleurs/Mon Appli_Update.zip")))).Message);
    }

    [Theory]
    [InlineData("*.log", "/x/trace.log", true)]
    [InlineData("*.log", "/x/TRACE.LOG", true)]
    [InlineData("*.log", "/x/trace.log.bak", false)]
    [InlineData("/sub/?.dll", "/sub/b.dll", true)]
    [InlineData("/sub/?.dll", "/sub/bb.dll", false)]
    [InlineData("a+b(1).txt", "a+b(1).txt", true)]
    public void MasqueDIgnore_CouvreToutLIdentifiant(string masque, string id, bool attendu)
    {
        // A mask must match the whole Id, ignoring case. "*.log" rejects "trace.log.bak", "?"
        // stands for exactly one character, and "+" and "()" are taken literally.
        Assert.Equal(attendu, masque.FilePatternToRegex().IsMatch(id));
    }

    [Theory]
    [InlineData("", "Erreur de conversion : le motif fourni est vide")]
    [InlineData("a\0b", "Le motif contient des caractères non valides")]
    public void MasqueVideOuInvalide_LeveArgumentException(string masque, string message)
    {
        // An empty mask and one containing a NUL character are both rejected with an
        // ArgumentException.
        Assert.StartsWith(message, Assert.Throws<ArgumentException>(() => masque.FilePatternToRegex()).Message);
    }

    /// <summary>
    /// L'utilisateur refuse la mise à jour.
    /// </summary>
    private sealed class ReponseNon : BaseUserMessage
    {
        /// <summary>
        /// This handler logs through the program's log writer.
        /// </summary>
        protected override BaseLogWriter InnerLogWriter => MessageLogger.LogWriter;

        /// <summary>
        /// Always answers No, which makes Check return NoAction when the update is not forced.
        /// </summary>
        public override UserMessageResponse MessageQuestion(MessageQuestionType questionType, string sTitre, string sMessage, params object[] args) =>
            UserMessageResponse.No;
    }
}
