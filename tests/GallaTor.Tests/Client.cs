/*
 * Test entity derived from DataEntity. It fills itself with Id and Nom from a DataRow and records
 * what it saw while filling. Its public members expose protected state and operations of
 * DataEntity to the tests. LigneDeRechargement supplies the row that Reload uses, and the
 * serialisation overrides append Nom after the base data.
 */
using System.Data;
using System.Runtime.Serialization;
using GallaTor.FastSerializer;
using GallaTor.Objets.Core;

namespace GallaTor.Tests;

/// <summary>
/// Entité de données de l'application : un client lu dans une ligne (Id, Nom).
/// </summary>
[Serializable]
internal sealed class Client : DataEntity
{
    public string Nom;
    public int Position;
    /// <summary>
    /// Holds IsDataLoading as read inside FillEntityFromDataRow, to show that the flag is set only
    /// while filling.
    /// </summary>
    public bool ChargementEnCours;
    public DataRow LigneDeRechargement;

    public Client()
    {
    }

    public Client(DataRow ligne, int position, bool sansEtatPersistant = false) : base(ligne, position, sansEtatPersistant)
    {
    }

    private Client(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    /// <summary>
    /// Builds a single-row table with Id and Nom columns; the row keeps its table, so a test can
    /// add a column later through Table.
    /// </summary>
    public static DataRow Ligne(int id, string nom)
    {
        var table = new DataTable();
        table.Columns.Add("Id", typeof(int));
        table.Columns.Add("Nom", typeof(string));
        return table.Rows.Add(id, nom);
    }

    public override string TypeEntiteMetier => "Client";
    public override string IdentiteEntiteMetier => Nom;

    public object Cle => DatabasePrimaryKeyValue;
    public bool TransactionActive => EditTransactionActive;
    public bool Nouveau => EditEstNouveau;

    public void ChangerCle(object id, bool forcer) => SetObjectDatabasePrimaryKeyValue(id, forcer);

    public Client Copie() => (Client)CopyCore();

    protected override DataRow ReloadDataRow => LigneDeRechargement;

    protected override void FillEntityFromDataRow(DataRow dRow, int rowPosition)
    {
        ChargementEnCours = IsDataLoading;
        Nom = (string)dRow["Nom"];
        Position = rowPosition;
        // The key is set during filling, the only time the unforced call is allowed.
        SetObjectDatabasePrimaryKeyValue(dRow["Id"]);
        // Une ligne d'un autre type d'entité : l'état persistant n'est pas gardé.
        if (dRow.Table.Columns.Contains("AutreType"))
            UnsetPersistentDataLoaded();
    }

    protected override void InternalSerializeOwnedData(SerializationWriter writer, object context)
    {
        base.InternalSerializeOwnedData(writer, context);
        // Nom is written after the base data and read back in the same order in the method below.
        writer.WriteOptimized(Nom);
    }

    protected override void InternalDeserializeOwnedData(SerializationReader reader, object context)
    {
        base.InternalDeserializeOwnedData(reader, context);
        Nom = reader.ReadOptimizedString();
    }
}
