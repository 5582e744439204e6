using System.Data;
using System.IO.Abstractions;
using System.Text;
using GallaTor.Common;
using GallaTor.Example;
using GallaTor.UI.Core;
using GallaTor.Update;
using Microsoft.Data.Sqlite;

// Ce que fait une application à son démarrage, étape par étape. Ses fichiers de travail sont
// dans un dossier neuf du dossier temporaire.
var dossier = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
var fs = new FileSystem();

// 1. Journal du programme et message à l'utilisateur (sans écran, il va au journal)
MessageLogger.Logger(LogMode.NewLineWithHour, "Démarrage de l'exemple, dossier de travail : {0}", dossier);
UserMessage.MessageWarning("Exemple", "Avertissement n° {0} envoyé par l'exemple", 1);
Console.WriteLine($"1. Journal : {MessageLogger.LogFileName}");
foreach (var ligne in File.ReadLines(MessageLogger.LogFileName, Encoding.Latin1).TakeLast(4))
    Console.WriteLine($"   | {ligne}");

// 2. Base de données : un fichier SQLite et sa table des versions
const int versionBase = 3;
var fichierBase = Path.Combine(dossier, "exemple.db");
using (var cn = new SqliteConnection($"Data Source={fichierBase}"))
{
    cn.Open();
    using var cmd = cn.CreateCommand();
    cmd.CommandText = "CREATE TABLE Versions (Version INTEGER NOT NULL); INSERT INTO Versions (Version) VALUES ($version);";
    cmd.Parameters.AddWithValue("$version", versionBase);
    cmd.ExecuteNonQuery();
}
var worker = new ExempleWorker(fichierBase);
Console.WriteLine($"2. Base {worker.DatabaseName}, version lue : {worker.DatabaseVersion}");
Console.WriteLine($"   bibliothèque version {versionBase} : CheckDatabase = {new ExempleChecker(worker, versionBase).CheckDatabase(string.Empty, 0, 1000)}");
Console.WriteLine($"   bibliothèque version {versionBase + 1} : CheckDatabase = {new ExempleChecker(worker, versionBase + 1).CheckDatabase(string.Empty, 0, 1000)}");

// 3. Entité de données chargée depuis une DataRow, puis copiée par sérialisation
var table = new DataTable("Clients");
table.Columns.Add("Id", typeof(int));
table.Columns.Add("Nom", typeof(string));
table.Columns.Add("Ville", typeof(string));
table.Rows.Add(42, "Dupont", "Lyon");
var client = new Client(table.Rows[0], 1);
var copie = client.Copier();
Console.WriteLine($"3. Chargé : {client}");
Console.WriteLine($"   Copie  : {copie} (même instance : {ReferenceEquals(client, copie)})");

// 4. Publication d'une mise à jour, puis vérification d'un dossier local qui en diffère
const string nomProgramme = "Exemple";
var publie = Directory.CreateDirectory(Path.Combine(dossier, "publication"));
var deploye = publie.CreateSubdirectory("deploye");
File.WriteAllText(Path.Combine(publie.FullName, "Exemple.dll"), "version 2");
File.WriteAllText(Path.Combine(publie.FullName, "Lisezmoi.txt"), "notes");
File.WriteAllText(Path.Combine(publie.FullName, ExempleUpdateChecker.ProgrammeMaj), "#!/bin/sh");
File.WriteAllText(Path.Combine(deploye.FullName, "Exemple.dll"), "version 1");
var local = Directory.CreateDirectory(Path.Combine(dossier, "local"));
File.WriteAllText(Path.Combine(local.FullName, "Exemple.dll"), "version 1");
File.WriteAllText(Path.Combine(local.FullName, "Lisezmoi.txt"), "notes");
File.WriteAllText(Path.Combine(local.FullName, "Ancien.txt"), "plus publié");

var publication = new Publication(nomProgramme);
publication.SaveFilesToZip(fs.DirectoryInfo.New(publie.FullName), [".dll", ".txt", ".sh"], fs.DirectoryInfo.New(deploye.FullName));
Console.WriteLine($"4. Archive {publication.ZipFileName} : {string.Join(", ", publication.Files!.Select(f => f.Id))}");
var majChecker = new ExempleUpdateChecker(nomProgramme, fs.DirectoryInfo.New(publie.FullName), fs.DirectoryInfo.New(local.FullName));
var action = majChecker.Check(fs.FileInfo.New(Path.Combine(publie.FullName, publication.ZipFileName)));
Console.WriteLine($"   Check = {action}, à charger : {majChecker.ActionFromLastCheck!.FichiersAChargerText}, à supprimer : {majChecker.ActionFromLastCheck.FichiersASupprimerText}");

// 5. Adresse web ouverte par le navigateur par défaut
using var navigateur = Navigateur.OpenUrl(new Uri("https://example.org/"))
    ?? throw new InvalidOperationException("Aucun navigateur lancé : voir le journal.");
navigateur.WaitForExit();
Console.WriteLine($"5. Navigateur terminé, code de sortie {navigateur.ExitCode}");

Directory.Delete(dossier, true);
