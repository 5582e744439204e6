/*
 * Feeds BaseLogWriter an in-memory file system, a settable clock and fixed program and machine
 * details, so log files can be written and read back without touching disk. Every Request hook
 * builds on the same MockFileSystem, whose /app folder serves as the program location. Setting a
 * Sans* flag makes the matching hook return null, so tests can exercise missing information.
 */
using System.IO.Abstractions;
using System.IO.Abstractions.TestingHelpers;
using System.Text;
using GallaTor.Common;
using GallaTor.Config;
using GallaTor.Wrappers;

namespace GallaTor.Tests;

/// <summary>
/// Ecrivain de log du test : son dossier /app dans un système de fichiers en mémoire, son horloge
/// et sa machine. Une information mise à null fait répondre null à la requête correspondante.
/// </summary>
internal sealed class TestLogWriter : BaseLogWriter
{
    public const string Dossier = "/app";

    /// <summary>
    /// Property initializers run before the base constructor, so Fichiers already exists if
    /// base(autoArchiver) calls the Request hooks.
    /// </summary>
    public TestLogWriter(bool autoArchiver = false) : base(autoArchiver)
    {
        // The lambda reads Maintenant on each call, so the mock's file timestamps follow later
        // changes to the clock.
        Fichiers.MockTime(() => Maintenant);
        Fichiers.Directory.CreateDirectory(Dossier);
    }

    public MockFileSystem Fichiers { get; } = new MockFileSystem();

    public DateTime Maintenant { get; set; } = new DateTime(2026, 12, 13, 10, 20, 30);

    public bool SansProgramme { get; set; }
    public bool SansMachine { get; set; }
    public bool SansHorloge { get; set; }

    /// <summary>Contenu du fichier de log courant.</summary>
    public string Texte => Fichiers.File.ReadAllText(LogFileName, Encoding.Latin1);

    /// <summary>
    /// The program's Location is /app in the mock file system, where the log folder is expected.
    /// </summary>
    protected override IProgramInfo RequestProgramInfo() => SansProgramme ? null : new Infos(Fichiers.DirectoryInfo.New(Dossier));
    protected override IMachineInfo RequestMachineInfo() => SansMachine ? null : new Infos(null);
    protected override IDateTime RequestDateTime() => SansHorloge ? null : new Infos(null) { Now = Maintenant };
    protected override IStreamWriter RequestStreamWriter() => new Ecrivain(Fichiers);
    protected override IDirectoryInfo RequestDirectoryInfo(string path) => Fichiers.DirectoryInfo.New(path);
    protected override IFileInfo RequestFileInfo(string fileName) => Fichiers.FileInfo.New(fileName);

    /// <summary>
    /// One class serves as program, machine and clock information. Location is null for the machine
    /// and clock uses.
    /// </summary>
    private sealed class Infos(IDirectoryInfo location) : IProgramInfo, IMachineInfo, IDateTime
    {
        public IDirectoryInfo Location => location;
        public string Name => "app";
        public string ArchitectureName => "X64";
        public string AllPropertiesMessage => "Machine : test";
        public DateTime Now { get; init; }
    }

    private sealed class Ecrivain(IFileSystem fichiers) : IStreamWriter
    {
        /// <summary>
        /// This writer is created by Initialize, which must run before Write, Flush, Dispose or
        /// BaseStream.
        /// </summary>
        private StreamWriter _ecrivain;
        public Stream BaseStream => _ecrivain.BaseStream;
        /// <summary>
        /// append selects FileMode.Append. Otherwise FileMode.Create truncates any existing file.
        /// </summary>
        public void Initialize(string path, bool append, Encoding encoding) =>
            _ecrivain = new StreamWriter(fichiers.FileStream.New(path, append ? FileMode.Append : FileMode.Create, FileAccess.Write), encoding);
        public void Write(string value) => _ecrivain.Write(value);
        public void Flush() => _ecrivain.Flush();
        public void Dispose() => _ecrivain.Dispose();
    }
}
