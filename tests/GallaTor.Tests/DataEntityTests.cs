/*
 * Tests for DataEntity through Client cover loading from a row, Reload and its event order, the
 * rule that the key changes outside loading only when forced, refused reloads, and the SQL spy
 * log. Reload takes its row from Client.LigneDeRechargement. The spy test reads the log file
 * written beside the test binaries.
 */
using System.Text;
using GallaTor.Objets.Core;
using GallaTor.UI.Core;
using Xunit;

namespace GallaTor.Tests;

public class DataEntityTests
{
    [Fact]
    public void ChargementDepuisUneLigne_PuisRechargement()
    {
        var client = new Client(Client.Ligne(7, "Dupont"), 3);

        Assert.Equal(("Dupont", 3, 7), (client.Nom, client.Position, (int)client.Cle));
        // True inside the fill, but false once the constructor has returned.
        Assert.True(client.ChargementEnCours);
        Assert.False(client.IsDataLoading);
        Assert.True(client.EstPersistant);

        var evenements = new List<string>();
        client.DataReloading += (s, e) => evenements.Add("DataReloading");
        client.DataLoading += (s, e) => evenements.Add("DataLoading");
        client.DataLoaded += (s, e) => evenements.Add("DataLoaded");
        client.DataReloaded += (s, e) => evenements.Add("DataReloaded");
        client.LigneDeRechargement = Client.Ligne(8, "Durand");

        // Reload raises the four events in this order and refills from the new row, passing
        // position 1 instead of the constructor's 3.
        Assert.True(client.Reload());

        Assert.Equal(["DataReloading", "DataLoading", "DataLoaded", "DataReloaded"], evenements);
        Assert.Equal(("Durand", 1, 8), (client.Nom, client.Position, (int)client.Cle));
        Assert.False(client.IsDataReloading);

        // Le type a changé pendant le chargement : l'entité n'est plus persistante.
        client.LigneDeRechargement.Table.Columns.Add("AutreType");
        // Reload still reports success even though this fill removes the persistent state.
        Assert.True(client.Reload());
        Assert.False(client.EstPersistant);
    }

    [Fact]
    public void CleHorsChargement_SeulementSiForcee()
    {
        var client = new Client(Client.Ligne(7, "Dupont"), 0);

        // The message names the entity through LibelleObjectTypeAndId.
        var ex = Assert.Throws<InvalidOperationException>(() => client.ChangerCle(9, false));
        Assert.Equal("La clé primaire de l'objet " + client.LibelleObjectTypeAndId + " ne peut être modifiée que pendant le chargement de ses données", ex.Message);

        client.ChangerCle(9, true);
        Assert.Equal(9, client.Cle);
    }

    [Fact]
    public void RechargementImpossible_SansEtatPersistantOuSansLigne()
    {
        UserMessage.Initialize(null, null, null, null, null);
        var log = new LogDuProgramme();
        var nonPersistant = new Client(Client.Ligne(7, "Dupont"), 0, sansEtatPersistant: true);
        bool evenement = false;
        nonPersistant.DataReloading += (s, e) => evenement = true;

        Assert.False(nonPersistant.EstPersistant);
        // A non-persistent entity refuses to reload before raising DataReloading and writes a
        // warning whose detail line is indented by 20 spaces.
        Assert.False(nonPersistant.Reload());
        Assert.False(evenement);
        Assert.Contains(" - Warning : Rechargement impossible\n" + new string(' ', 20) + "L'entité GallaTor.Tests.Client n'est pas persistante", log.Ajout);

        // No reload row is set here, so Reload returns false and leaves IsDataReloading false.
        var sansLigne = new Client(Client.Ligne(7, "Dupont"), 0);
        Assert.False(sansLigne.Reload());
        Assert.False(sansLigne.IsDataReloading);
    }

    [Fact]
    public void EspionSql_PartieTitreeDansSonPropreFichier()
    {
        // The spy file is named after the entry assembly, with _SqlSpy.log appended, in the base
        // directory.
        string fichier = Path.Combine(AppContext.BaseDirectory, System.Reflection.Assembly.GetEntryAssembly()!.GetName().Name + "_SqlSpy.log");
        var client = new Client();
        var worker = new DatabaseCheckerTests.BaseSqlite("Data Source=:memory:");

        // This first part is stopped before any query runs, and its title is later absent from the
        // file.
        client.BeginLoggingSqlCommands("Requêtes avant", true);
        client.StopLoggingSqlCommands();
        client.BeginLoggingSqlCommands("Requêtes clients", true);

        Assert.True(DataEntity.LoggingSqlCommands);
        // Stopping from another instance leaves logging on; only the entity that began the part
        // ends it.
        new Client().StopLoggingSqlCommands();
        Assert.True(DataEntity.LoggingSqlCommands);
        _ = worker.DatabaseVersion;   // requête écrite dans la partie ouverte

        client.StopLoggingSqlCommands();
        _ = worker.DatabaseVersion;   // aucune partie ouverte : rien d'écrit

        Assert.False(DataEntity.LoggingSqlCommands);
        // The file is read as Latin1. The title appears upper-cased, the query appears exactly
        // once, and the part closes with 76 dashes indented by 20 spaces.
        string texte = File.ReadAllText(fichier, Encoding.Latin1);
        Assert.DoesNotContain("REQUÊTES AVANT", texte);
        Assert.Contains(" REQUÊTES CLIENTS\n", texte);
        Assert.Equal(2, texte.Split("SELECT MAX(Version) FROM VersionBase").Length);   // une seule fois, dans la partie
        Assert.EndsWith("\n" + new string(' ', 20) + new string('-', 76), texte);
    }
}
