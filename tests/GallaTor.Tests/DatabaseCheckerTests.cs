/*
 * Checks the database version checker against a temporary SQLite file. Each test builds the file
 * with CreerBase, wraps it in a BaseSqlite worker and a Verificateur that expects version 3, and
 * calls CheckDatabase. It then compares the result and the lines that LogDuProgramme reads back
 * from the program log. Debug mode turns a version mismatch into success but not a connection
 * failure. A loopback TCP listener gives a reachable server port, and then an unreachable one once
 * it stops. The last test covers the DBVersion value type.
 */
using System.Data.Common;
using System.Net;
using System.Net.Sockets;
using GallaTor.Data;
using GallaTor.Data.Common;
using GallaTor.UI.Core;
using Microsoft.Data.Sqlite;
using Xunit;

namespace GallaTor.Tests;

public class DatabaseCheckerTests : IDisposable
{
    /// <summary>
    /// Each test gets its own file name, because xUnit builds a new instance of the class per test.
    /// </summary>
    private readonly string _fichier = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

    public DatabaseCheckerTests()
    {
        UserMessage.Initialize(null, null, null, null, null);
    }

    public void Dispose()
    {
        // Pooled connections can keep the file open, so the pools are emptied before the file is
        // deleted.
        SqliteConnection.ClearAllPools();
        File.Delete(_fichier);
    }

    /// <summary>
    /// Base de l'application : un fichier SQLite avec sa table des versions.
    /// </summary>
    internal sealed class BaseSqlite(string connexion) : DBWorker
    {
        public override DatabaseName DatabaseName => DatabaseName.Misc;
        protected override DbConnection CreateConnection() => new SqliteConnection(connexion);
        /// <summary>
        /// MAX returns NULL on an empty table, and the query fails when the table is missing; the
        /// theory expects both cases to be reported as "introuvable".
        /// </summary>
        protected override string DatabaseVersionQuery => "SELECT MAX(Version) FROM VersionBase";
    }

    /// <summary>
    /// Binds the generic checker to BaseSqlite and passes the expected version to the base
    /// constructor.
    /// </summary>
    private sealed class Verificateur(BaseSqlite worker, int version) : BaseDatabaseChecker<BaseSqlite>(worker, version);

    /// <summary>
    /// Crée la base ; null : sans table des versions, -1 : table vide.
    /// </summary>
    private BaseSqlite CreerBase(int? version)
    {
        using (var cn = new SqliteConnection("Data Source=" + _fichier))
        {
            cn.Open();
            using var cmd = cn.CreateCommand();
            cmd.CommandText = "CREATE TABLE Client (Id INTEGER)";
            // The command text is replaced rather than added to, so null creates only Client and
            // any other value creates only VersionBase.
            if (version != null)
            {
                cmd.CommandText = "CREATE TABLE VersionBase (Version INTEGER)";
            }
            cmd.ExecuteNonQuery();
            // A lifted comparison: null >= 0 is false, so null and -1 both skip the insert; 3
            // inserts a single row holding 3.
            if (version >= 0)
            {
                cmd.CommandText = "INSERT INTO VersionBase (Version) VALUES ($version)";
                cmd.Parameters.AddWithValue("$version", version);
                cmd.ExecuteNonQuery();
            }
        }
        // The setup connection is closed by the using block before the worker opens its own.
        return new BaseSqlite("Data Source=" + _fichier);
    }

    [Fact]
    public void MemeVersion_DonneVraiEtLeLogLeDit()
    {
        var log = new LogDuProgramme();

        // An empty host and port 0 are passed with no listener running, and the check is still
        // expected to succeed.
        bool ok = new Verificateur(CreerBase(3), 3).CheckDatabase(string.Empty, 0, 1000);

        Assert.True(ok);
        Assert.Contains("Version de la base de données Misc : 3", log.Ajout);
        Assert.Contains("# TESTS DE LA BASE DE DONNÉES MISC RÉUSSIS", log.Ajout);
    }

    [Theory]
    [InlineData(2, false, false, "La base de données Misc est en version 2, plus ancienne que la version 3 attendue par les composants")]
    [InlineData(4, false, false, "La base de données Misc est en version 4, plus récente que la version 3 attendue par les composants. Les composants")]
    [InlineData(null, false, false, "La version de la base de données Misc est introuvable")]
    [InlineData(-1, false, false, "La version de la base de données Misc est introuvable")]
    [InlineData(2, true, true, "plus ancienne que la version 3 attendue par les composants (mode débogage")]
    [InlineData(4, true, true, "plus récente que la version 3 attendue par les composants (mode débogage")]
    [InlineData(null, true, true, "Misc est introuvable : la table des versions est absente ou vide (mode débogage")]
    public void VersionDifferenteOuAbsente_PrevientEtRefuseSaufEnDebogage(int? version, bool debogage, bool attendu, string message)
    {
        var log = new LogDuProgramme();

        bool ok = new Verificateur(CreerBase(version), 3).CheckDatabase(string.Empty, 0, 1000, debogage);

        Assert.Equal(attendu, ok);
        Assert.Contains(message, log.Ajout);
        Assert.Contains(debogage ? "EN ÉCHEC, POURSUITE EN MODE DÉBOGAGE" : "# ÉCHEC DES TESTS DE LA BASE DE DONNÉES MISC", log.Ajout);
    }

    [Fact]
    public void SansConnexion_DonneFaux()
    {
        var log = new LogDuProgramme();
        // The path sits under _fichier, which is not a directory and is not created in this test.
        // Mode=ReadOnly keeps SQLite from creating anything, so the open fails.
        var worker = new BaseSqlite("Data Source=" + Path.Combine(_fichier, "absent.db") + ";Mode=ReadOnly");

        // Debug mode is on, yet the result is false: a failed connection is not excused the way a
        // version mismatch is.
        Assert.False(new Verificateur(worker, 3).CheckDatabase(string.Empty, 0, 1000, true));
        Assert.Contains("La connexion à la base de données Misc a échoué", log.Ajout);
    }

    [Fact]
    public void ServeurJoignable_PuisArrete()
    {
        // Port 0 lets the system pick a free port, which is then read back from LocalEndpoint.
        var serveur = new TcpListener(IPAddress.Loopback, 0);
        serveur.Start();
        int port = ((IPEndPoint)serveur.LocalEndpoint).Port;
        var verificateur = new Verificateur(CreerBase(3), 3);

        Assert.True(verificateur.CheckDatabase("127.0.0.1", port, 5000));

        serveur.Stop();
        // The log reader is created after the first check, so Ajout holds only the lines of the
        // failing check.
        var log = new LogDuProgramme();
        Assert.False(verificateur.CheckDatabase("127.0.0.1", port, 5000));
        Assert.Contains("Le serveur 127.0.0.1:" + port + " ne répond pas", log.Ajout);
        Assert.Contains("# LE SERVEUR DE LA BASE DE DONNÉES MISC NE RÉPOND PAS", log.Ajout);
    }

    [Fact]
    public void DBVersion_OperateursEtErreurs()
    {
        var v3 = new DBVersion(3);

        Assert.True(v3.IsSet);
        Assert.Equal("3", v3.ToString());
        Assert.Equal("N/A", default(DBVersion).ToString());
        Assert.False(default(DBVersion).IsSet);
        // The operators take an int on either side, for example 3 + 1 compares equal to 4.
        Assert.True(v3 + 1 == 4 && v3 - 3 == 0 && v3 == 3);
        Assert.True(v3 < new DBVersion(4) && v3 > 2 && v3 >= 3 && v3 <= new DBVersion(3) && v3 != 5);
        Assert.Equal(new DBVersion(3), v3);
        Assert.Equal(new DBVersion(3).GetHashCode(), v3.GetHashCode());
        // An unset version refuses arithmetic with ArgumentNullException.
        Assert.Throws<ArgumentNullException>(() => default(DBVersion) + 1);
        var negative = Assert.Throws<InvalidOperationException>(() => new DBVersion(-1));
        Assert.Equal("Une version de base de données ne peut pas être négative", negative.Message);
        // 3 - 4 would give -1, which hits the same rule against negative versions as the
        // constructor.
        Assert.Throws<InvalidOperationException>(() => v3 - 4);
    }
}
