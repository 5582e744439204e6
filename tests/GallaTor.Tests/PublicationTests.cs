/*
 * Checks the round trip of the publication catalogue. A source folder is scanned, and its files
 * are recorded with relative path, size, hash and write date. The catalogue is saved to a zip or
 * an XML file, and a new instance reads it back. Each test gets its own temp folder from the
 * constructor, and Dispose deletes it recursively. The fixture holds a matching extension (a.dll),
 * a wildcard mask (sub/b.txt), a non-matching extension (c.log) and a file inside the publish
 * folder (publish/p.dll), so one scan covers each case. Missing inputs are checked for their exact
 * InvalidOperationException messages.
 */
using System.Globalization;
using System.IO.Abstractions;
using System.IO.Compression;
using GallaTor.Update;
using Xunit;

namespace GallaTor.Tests;

public class PublicationTests : IDisposable
{
    private readonly FileSystem _fs = new FileSystem();
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets a fresh folder and no test sees
    /// another's files.
    /// </summary>
    private readonly string _racine = Directory.CreateTempSubdirectory().FullName;

    public PublicationTests()
    {
        Ecrire("app/a.dll", "A");
        Ecrire("app/sub/b.txt", "BB");
        Ecrire("app/c.log", "C");
        Ecrire("app/publish/p.dll", "P");
    }

    public void Dispose() => Directory.Delete(_racine, true);

    /// <summary>
    /// The parent folders are created first so nested paths such as app/sub/b.txt can be written.
    /// An existing file is overwritten.
    /// </summary>
    private void Ecrire(string chemin, string contenu)
    {
        string complet = Path.Combine(_racine, chemin);
        Directory.CreateDirectory(Path.GetDirectoryName(complet)!);
        File.WriteAllText(complet, contenu);
    }

    /// <summary>
    /// Real paths are wrapped in System.IO.Abstractions objects because Publication takes
    /// IDirectoryInfo and IFileInfo.
    /// </summary>
    private IDirectoryInfo Dossier(string chemin) => _fs.DirectoryInfo.New(Path.Combine(_racine, chemin));
    private IFileInfo Fichier(string chemin) => _fs.FileInfo.New(Path.Combine(_racine, chemin));

    [Fact]
    public void SaveFilesToZip_PuisLoadZipFile_RendLeCatalogueDesExtensionsPermises()
    {
        var traites = new List<(string, bool)>();
        var publication = new Publication("App");
        // Every file the scan reports is collected with its indexed flag, so both included and
        // excluded files can be checked.
        publication.FileProcessed += (s, e) => traites.Add((e.CurrentFile.Id, e.IsIndexed));
        // A fixed UTC write time gives a known value to compare against once the catalogue is read
        // back.
        File.SetLastWriteTimeUtc(Path.Combine(_racine, "app/sub/b.txt"), new DateTime(2026, 3, 25, 10, 30, 0, DateTimeKind.Utc));
        var culture = CultureInfo.CurrentCulture;
        // The culture stays French until after LoadZipFile, so the date is written and parsed with
        // day/month order rather than the invariant format.
        CultureInfo.CurrentCulture = new CultureInfo("fr-FR");   // un poste en français : 25/03/2026

        // "dll" and "*.txt" are both accepted as extension specs. The publish folder sits inside
        // the scanned folder on purpose.
        publication.SaveFilesToZip(Dossier("app"), ["dll", "*.txt"], Dossier("app/publish"));

        string sep = Path.DirectorySeparatorChar.ToString();
        // a.dll and sub/b.txt are indexed and c.log is not. publish/p.dll is reported but not
        // indexed even though .dll matches, so the publish folder is excluded. Each Id starts with
        // the directory separator.
        Assert.Equal(
            new[] { (sep + "a.dll", true), (sep + "c.log", false), (sep + "publish" + sep + "p.dll", false), (sep + "sub" + sep + "b.txt", true) },
            traites.OrderBy(t => t.Item1));
        // A zip save leaves no App.xml behind in the source folder.
        Assert.False(File.Exists(Path.Combine(_racine, "app/App.xml")));

        var relue = new Publication("App");
        relue.LoadZipFile(Fichier("app/App_Update.zip"));
        CultureInfo.CurrentCulture = culture;

        var b = Assert.Single(relue.Files!, f => f.NomFichier == "b.txt");
        // CheminRelatif ends with a separator, and Id is that path plus the name. Taille is the
        // byte count: "BB" is 2 bytes.
        Assert.Equal((sep + "sub" + sep, sep + "sub" + sep + "b.txt", 2L, ".txt"), (b.CheminRelatif, b.Id, b.Taille, b.ExtensionFichier));
        Assert.Equal("9D3D9048DB16A7EEE539E93E3618CBE7", b.MD5Hash);
        // Both sides are converted to UTC, so the machine's time zone cannot change the result.
        Assert.Equal(File.GetLastWriteTimeUtc(Path.Combine(_racine, "app/sub/b.txt")), b.DateModification.ToUniversalTime());
        Assert.Equal(2, relue.Files!.Count());
        // Both spec forms come back with a leading dot: "dll" becomes .dll and "*.txt" becomes
        // .txt.
        Assert.Equal([".dll", ".txt"], relue.Extensions!.Select(e => e.Extension).OrderBy(e => e));
    }

    [Fact]
    public void ToutesExtensions_SaveFilesToXmlPuisLoadXmlFile()
    {
        // The folder name LICENSES contains the file name LICENSE, so this catches a relative path
        // being cut at the first occurrence of the name.
        Ecrire("app/LICENSES/LICENSE", "L");   // dossier dont le nom contient celui du fichier
        // [ALL-EXTENSIONS] indexes every file whatever its extension, but the publish folder is
        // still left out.
        new Publication("App").SaveFilesToXml(Dossier("app"), ["dll", "[ALL-EXTENSIONS]"], Dossier("app/publish"));

        var relue = new Publication("App");
        relue.LoadXmlFile(Fichier("app/App.xml"));

        // An ordinal sort puts the upper-case LICENSE before the lower-case names. p.dll is absent
        // because the publish folder is excluded.
        Assert.Equal(["LICENSE", "a.dll", "b.txt", "c.log"], relue.Files!.Select(f => f.NomFichier).OrderBy(n => n, StringComparer.Ordinal));
        string sep = Path.DirectorySeparatorChar.ToString();
        var licence = Assert.Single(relue.Files!, f => f.NomFichier == "LICENSE");
        Assert.Equal((sep + "LICENSES" + sep, sep + "LICENSES" + sep + "LICENSE"), (licence.CheminRelatif, licence.Id));
        // With the all-extensions marker present, it is stored as the only extension and the "dll"
        // entry is not kept.
        Assert.Equal(".[ALL-EXTENSIONS]", Assert.Single(relue.Extensions!).Extension);

        // Un catalogue sans fichier se relit vide.
        Directory.CreateDirectory(Path.Combine(_racine, "vide"));
        // An empty source folder still produces Vide.xml, and reading it gives an empty, non-null
        // Files.
        new Publication("Vide").SaveFilesToXml(Dossier("vide"), ["dll"], Dossier("app/publish"));
        var vide = new Publication("Vide");
        vide.LoadXmlFile(Fichier("vide/Vide.xml"));
        Assert.Empty(vide.Files!);
    }

    [Fact]
    public void DossiersOuFichiersAbsents_LeventInvalidOperationExceptionAvecLeTexteDeCB_Update()
    {
        string absent = Path.Combine(_racine, "absent");
        // An archive holding only an unrelated entry exists but has no configuration file, which
        // triggers the last message checked.
        using (var zip = ZipFile.Open(Path.Combine(_racine, "vide.zip"), ZipArchiveMode.Create))
        {
            zip.CreateEntry("autre.txt");
        }
        var publication = new Publication("App");

        // Each message ends with the full path of the missing folder or file.
        Assert.Equal("Le dossier cible n'existe pas : " + absent,
            Assert.Throws<InvalidOperationException>(() => publication.SaveFilesToXml(Dossier("absent"), ["dll"], Dossier("app/publish"))).Message);
        Assert.Equal("Le dossier de publication n'existe pas : " + absent,
            Assert.Throws<InvalidOperationException>(() => publication.SaveFilesToZip(Dossier("app"), ["dll"], Dossier("absent"))).Message);
        Assert.Equal("Le fichier d'archive n'existe pas : " + absent,
            Assert.Throws<InvalidOperationException>(() => publication.LoadZipFile(Fichier("absent"))).Message);
        Assert.Equal("Le fichier de configuration n'existe pas : " + absent,
            Assert.Throws<InvalidOperationException>(() => publication.LoadXmlFile(Fichier("absent"))).Message);
        Assert.StartsWith("Le fichier de configuration n'existe pas dans l'archive de publication : ",
            Assert.Throws<InvalidOperationException>(() => publication.LoadZipFile(Fichier("vide.zip"))).Message);
        // LoadZipFile laisse alors son dossier temporaire derrière lui.
        Directory.Delete(Path.Combine(Path.GetTempPath(), "CBUpdate"), true);
    }
}
