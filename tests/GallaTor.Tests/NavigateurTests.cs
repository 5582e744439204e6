/*
 * Tests Navigateur.OpenUrl, which starts a process that the test expects to resolve through
 * xdg-open on PATH. One test puts the repository's stubs folder first on PATH and expects the stub
 * to write the URL into the file named by XDG_OPEN_STUB_LOG. The other makes PATH an empty folder
 * so that the launch fails, and reads the program log for the reported error. Environment
 * variables are process-wide, so each one is restored in finally blocks.
 */
using GallaTor.Common;
using GallaTor.UI.Core;
using Xunit;

namespace GallaTor.Tests;

public class NavigateurTests
{
    /// <summary>
    /// Dossier stubs/ du dépôt, où xdg-open remplace le navigateur par défaut.
    /// </summary>
    private static string DossierStubs()
    {
        var dossier = new DirectoryInfo(AppContext.BaseDirectory);
        // Climbs from the test output folder until a folder containing stubs/xdg-open is found.
        while (!File.Exists(Path.Combine(dossier!.FullName, "stubs", "xdg-open")))
        {
            dossier = dossier.Parent;
        }
        return Path.Combine(dossier.FullName, "stubs");
    }

    /// <summary>
    /// Runs the action with PATH replaced, and restores the previous value even when the action
    /// throws.
    /// </summary>
    private static void AvecPath(string path, Action action)
    {
        string ancien = Environment.GetEnvironmentVariable("PATH")!;
        Environment.SetEnvironmentVariable("PATH", path);
        try
        {
            action();
        }
        finally
        {
            Environment.SetEnvironmentVariable("PATH", ancien);
        }
    }

    [Fact]
    public void OpenUrl_TransmetLAdresseAuNavigateurParDefaut()
    {
        string trace = Path.GetTempFileName();
        Environment.SetEnvironmentVariable("XDG_OPEN_STUB_LOG", trace);
        try
        {
            // The stubs folder is placed first so its xdg-open is found before any system one.
            AvecPath(DossierStubs() + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"), () =>
            {
                using var process = Navigateur.OpenUrl(new Uri("https://example.org/page?x=1"));
                // Waiting for exit ensures the stub has written the trace file before it is read.
                process.WaitForExit();
            });

            Assert.Equal("https://example.org/page?x=1\n", File.ReadAllText(trace));
            // A null address returns null without launching anything.
            Assert.Null(Navigateur.OpenUrl(null));
        }
        finally
        {
            Environment.SetEnvironmentVariable("XDG_OPEN_STUB_LOG", null);
            File.Delete(trace);
        }
    }

    [Fact]
    public void SansNavigateur_LEchecVaAuxMessagesEtDonneNull()
    {
        UserMessage.Initialize(null, null, null, null, null);
        string vide = Directory.CreateTempSubdirectory().FullName;
        var log = new LogDuProgramme();
        try
        {
            // With an empty folder as the whole PATH, no xdg-open can be found; the start fails,
            // and OpenUrl returns null instead of throwing.
            AvecPath(vide, () => Assert.Null(Navigateur.OpenUrl(new Uri("https://example.org/"))));

            Assert.Contains(" - Critical : System.ComponentModel.Win32Exception", log.Ajout);
        }
        finally
        {
            Directory.Delete(vide);
        }
    }
}
