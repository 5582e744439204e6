/*
 * Tests the program log in two ways. The real MessageLogger writes a file named after the entry
 * assembly beside the binaries, then archives it into LogArchives. TestLogWriter works in /app on
 * an in-memory file system with a fixed clock and machine name. Through it the tests check the
 * header, each LogMode layout, argument errors and the archiving rules. Expected text is built
 * from the constants below, and most tests compare only what a call appends after an initial
 * write.
 */
using System.Reflection;
using System.Text;
using GallaTor.Common;
using Xunit;

namespace GallaTor.Tests;

public class LoggingTests
{
    /// <summary>
    /// Timestamp expected at the start of each hour-stamped line written by TestLogWriter.
    /// </summary>
    private const string Heure = "13/12/2026 10:20:30";
    /// <summary>
    /// Indent for lines that carry no timestamp, including continuation lines of a multi-line
    /// message.
    /// </summary>
    private static readonly string Marge = new string(' ', 20);
    private static readonly string Tirets = new string('-', 76);
    private static readonly string Dieses = new string('#', 76);

    [Fact]
    public void MessageLogger_EcritLeLogDuProgrammeDansSonDossierPuisLArchive()
    {
        // The first write creates the file and its header, so LogFileName is only read afterwards.
        MessageLogger.Logger(LogMode.NewLineWithHour, "Bonjour {0}", "monde");

        string fichier = MessageLogger.LogFileName;
        Assert.Equal(Path.Combine(AppContext.BaseDirectory, Assembly.GetEntryAssembly()!.GetName().Name + ".log"), fichier);
        string texte = File.ReadAllText(fichier, Encoding.Latin1);
        Assert.Contains("DEMARRAGE DU PROGRAMME", texte);
        Assert.Contains("CONFIGURATION DE LA MACHINE :", texte);
        Assert.EndsWith(" - Bonjour monde", texte);

        MessageLogger.Archiver();

        Assert.False(File.Exists(fichier));
        Assert.Equal(string.Empty, MessageLogger.LogFileName);
        string nom = Path.GetFileNameWithoutExtension(fichier);
        // The archive is named after the log plus a suffix, and its content must equal the log
        // text exactly.
        Assert.Contains(Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "LogArchives"), nom + "_*.log"),
            archive => File.ReadAllText(archive, Encoding.Latin1) == texte);

        MessageLogger.LoggerEmptyLine();
        // After archiving, LogFileName is empty, so the next write starts a new file with a fresh
        // header.
        Assert.StartsWith(Tirets + "\n DEMARRAGE DU PROGRAMME", File.ReadAllText(fichier, Encoding.Latin1));
    }

    [Fact]
    public void PremiereEcriture_CreeLeFichierAvecSonEnTete()
    {
        var log = new TestLogWriter();

        log.Logger(LogMode.NewLineWithHour, "premier");

        Assert.Equal("/app/app.log", log.LogFileName);
        Assert.Equal(
            Tirets + "\n DEMARRAGE DU PROGRAMME APP (ARCHITECTURE : X64)\n" + Tirets + "\n" +
            "\n" + Marge + "CONFIGURATION DE LA MACHINE :" +
            "\n" + Marge + new string('=', 30) +
            "\n" + Marge + "Machine : test\n" + Marge +
            "\n" + Heure + " - Lancement du programme" +
            "\n" + Heure + " - premier",
            log.Texte);
    }

    /// <summary>
    /// Each row gives a mode, a message and the exact text it appends. A message newline becomes
    /// newline plus Marge, CurrrentLine continues the same line after a space, and the title and
    /// event modes upper-case the message.
    /// </summary>
    public static TheoryData<LogMode, string, string> Styles => new()
    {
        { LogMode.NewLineNoFormatting, "a\nb", "\na\nb" },
        { LogMode.NewLineWithHour, "a\nb", "\n" + Heure + " - a\n" + Marge + "b" },
        { LogMode.NewLineNoHour, "a\nb", "\n" + Marge + "a\n" + Marge + "b" },
        { LogMode.CurrrentLine, "suite", " suite" },
        { LogMode.LogPartTitle, "partie", "\n\n" + Tirets + "\n PARTIE\n" + Tirets + "\n" },
        { LogMode.ResultLine, "fait", "\n" + Marge + "    > fait" },
        { LogMode.EventLine, "arrêt", "\n" + Heure + " >>>>>> ARRÊT <<<<<< " },
        { LogMode.BigLogTitle, "titre", "\n\n" + Dieses + "\n#\n# TITRE\n#\n" + Dieses + "\n" },
    };

    [Theory]
    [MemberData(nameof(Styles))]
    public void ChaqueStyle_EstMisEnPageCommeLeDitBaseLogWriter(LogMode style, string message, string attendu)
    {
        var log = new TestLogWriter();
        log.Logger(LogMode.NewLineWithHour, "début");
        // The header and the first line are measured here so the assertion sees only the appended
        // text.
        int longueur = log.Texte.Length;

        log.Logger(style, message);

        Assert.Equal(attendu, log.Texte.Substring(longueur));
    }

    [Fact]
    public void LigneDeCaracteresEtLigneVide()
    {
        var log = new TestLogWriter();
        log.Logger(LogMode.NewLineWithHour, "début");
        int longueur = log.Texte.Length;

        // The character is repeated 5 times on an indented line; LoggerEmptyLine then adds a bare
        // newline.
        log.Logger(LogMode.NewLineNoHour, '=', 5);
        log.LoggerEmptyLine();

        Assert.Equal("\n" + Marge + "=====\n", log.Texte.Substring(longueur));
    }

    [Fact]
    public void TexteVide_LeveArgumentNullException()
    {
        var log = new TestLogWriter();

        // An empty string, blank text and a repeat count of 0 are all refused the same way.
        Assert.Throws<ArgumentNullException>(() => log.Logger(LogMode.NewLineWithHour, "", 1));
        Assert.Throws<ArgumentNullException>(() => log.Logger(LogMode.NewLineWithHour, "   "));
        Assert.Throws<ArgumentNullException>(() => log.Logger(LogMode.NewLineWithHour, '-', 0));
        // Le fichier et son en-tête sont créés avant le refus du texte blanc.
        Assert.Contains("Lancement du programme", log.Texte);
    }

    [Fact]
    public void StyleInconnu_LeveInvalidOperationExceptionAvecLeTexteDeCB_Common()
    {
        var log = new TestLogWriter();

        // 99 matches no LogMode member, and the message echoes the number.
        var ex = Assert.Throws<InvalidOperationException>(() => log.Logger((LogMode)99, "texte"));

        Assert.Equal("Log mode de style inconnu : 99", ex.Message);
    }

    [Theory]
    [InlineData(nameof(TestLogWriter.SansProgramme), "L'erreur est dans TestLogWriter.InitNewLogFile()")]
    [InlineData(nameof(TestLogWriter.SansMachine), "Le programme va se fermer")]
    [InlineData(nameof(TestLogWriter.SansHorloge), "La classe TestLogWriter doit redéfinir la méthode RequestDateTime")]
    public void InformationManquante_LeveNotImplementedException(string manque, string message)
    {
        var log = new TestLogWriter();
        // Each named boolean property makes TestLogWriter withhold one piece of information;
        // reflection picks the property from the theory data.
        typeof(TestLogWriter).GetProperty(manque)!.SetValue(log, true);

        var ex = Assert.Throws<NotImplementedException>(() => log.Logger(LogMode.NewLineWithHour, "texte"));

        Assert.Equal(message, ex.Message);
    }

    [Fact]
    public void Archiver_DeplaceLesLogsAvecLeurDateEtSupprimeLesArchivesDePlusDUnMois()
    {
        var log = new TestLogWriter();
        var fs = log.Fichiers;
        // Last write 2026-12-01 08:09:10 gives the suffix _20261201-080910, a name already taken
        // in LogArchives, so the archive gets (1) appended.
        fs.File.WriteAllText("/app/app.log", "ancien log");
        fs.File.SetLastWriteTime("/app/app.log", new DateTime(2026, 12, 1, 8, 9, 10));
        // A log whose name contains _SqlSpy is expected to stay in place.
        fs.File.WriteAllText("/app/app_SqlSpy.log", "espion");
        // Only the last dot splits the extension, so the archive keeps the name import.logistique.
        fs.File.WriteAllText("/app/import.logistique.log", "import");
        fs.File.SetLastWriteTime("/app/import.logistique.log", new DateTime(2026, 12, 12, 12, 0, 0));
        fs.Directory.CreateDirectory("/app/LogArchives");
        fs.File.WriteAllText("/app/LogArchives/app_20261201-080910.log", "homonyme");
        fs.File.WriteAllText("/app/LogArchives/vieille.log", "");
        // Created just over one month before the writer's current time, so archiving deletes it;
        // the one created 10 days earlier is kept.
        fs.File.SetCreationTime("/app/LogArchives/vieille.log", log.Maintenant.AddMonths(-1).AddDays(-1));
        fs.File.WriteAllText("/app/LogArchives/recente.log", "");
        fs.File.SetCreationTime("/app/LogArchives/recente.log", log.Maintenant.AddDays(-10));

        log.Archiver();

        Assert.False(fs.File.Exists("/app/app.log"));
        Assert.Equal("ancien log", fs.File.ReadAllText("/app/LogArchives/app_20261201-080910(1).log"));
        Assert.Equal("homonyme", fs.File.ReadAllText("/app/LogArchives/app_20261201-080910.log"));
        Assert.Equal("import", fs.File.ReadAllText("/app/LogArchives/import.logistique_20261212-120000.log"));
        Assert.True(fs.File.Exists("/app/app_SqlSpy.log"));
        Assert.False(fs.File.Exists("/app/LogArchives/vieille.log"));
        Assert.True(fs.File.Exists("/app/LogArchives/recente.log"));
        Assert.Equal(string.Empty, log.LogFileName);

        log.Logger(LogMode.NewLineWithHour, "reprise");

        Assert.StartsWith(Tirets + "\n DEMARRAGE DU PROGRAMME APP", log.Texte);
    }

    [Fact]
    public void AvecArchivageAutomatique_LaPremiereEcritureArchiveLesAnciensLogs()
    {
        // With automatic archiving, the first write moves the previous run's app.log into
        // LogArchives before a new file is started.
        var log = new TestLogWriter(autoArchiver: true);
        log.Fichiers.File.WriteAllText("/app/app.log", "exécution précédente");

        log.Logger(LogMode.NewLineWithHour, "nouvelle exécution");

        Assert.Single(log.Fichiers.Directory.GetFiles("/app/LogArchives"));
        Assert.DoesNotContain("exécution précédente", log.Texte);
    }
}
