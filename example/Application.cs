using System.Data;
using System.Data.Common;
using System.IO.Abstractions;
using System.Runtime.Serialization;
using GallaTor.Data;
using GallaTor.Data.Common;
using GallaTor.FastSerializer;
using GallaTor.Objets.Core;
using GallaTor.Update;
using Microsoft.Data.Sqlite;

namespace GallaTor.Example;

/// <summary>Accès à la base SQLite de l'application.</summary>
public sealed class ExempleWorker(string fichier) : DBWorker
{
    public override DatabaseName DatabaseName => DatabaseName.Misc;
    // ReadWrite : la connexion ne crée pas le fichier s'il manque
    protected override DbConnection CreateConnection() =>
        new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = fichier, Mode = SqliteOpenMode.ReadWrite }.ToString());
    protected override string DatabaseVersionQuery => "SELECT MAX(Version) FROM Versions";
}

/// <summary>Vérification de la base par rapport à la version attendue par l'application.</summary>
public sealed class ExempleChecker(ExempleWorker worker, int versionBibliotheque)
    : BaseDatabaseChecker<ExempleWorker>(worker, versionBibliotheque);

/// <summary>Entité de données de l'application : un client.</summary>
[Serializable]
public class Client : DataEntity
{
    private string _nom = string.Empty;
    private string _ville = string.Empty;

    public Client(DataRow dRow, int rowPosition) : base(dRow, rowPosition) { }
    protected Client(SerializationInfo info, StreamingContext context) : base(info, context) { }

    public override string TypeEntiteMetier => "Client";
    public override string IdentiteEntiteMetier => _nom;
    // L'exemple ne relit pas sa base : pas de rechargement
    protected override DataRow? ReloadDataRow => null;

    protected override void FillEntityFromDataRow(DataRow dRow, int rowPosition)
    {
        SetObjectDatabasePrimaryKeyValue(dRow["Id"]);
        _nom = (string)dRow["Nom"];
        _ville = (string)dRow["Ville"];
    }

    protected override void InternalSerializeOwnedData(SerializationWriter writer, object context)
    {
        base.InternalSerializeOwnedData(writer, context);
        writer.WriteOptimized(_nom);
        writer.WriteOptimized(_ville);
    }

    protected override void InternalDeserializeOwnedData(SerializationReader reader, object context)
    {
        base.InternalDeserializeOwnedData(reader, context);
        _nom = reader.ReadString();
        _ville = reader.ReadString();
    }

    /// <summary>Copie de l'entité par sa propre sérialisation.</summary>
    public Client Copier() => (Client)CopyCore();
    public override string ToString() => $"{EntiteMetier} ({_ville}), clé {DatabasePrimaryKeyValue}, persistant : {EstPersistant}, ObjectId {ObjectId}";
}

/// <summary>Vérification des mises à jour de l'application installée dans un dossier donné.</summary>
public sealed class ExempleUpdateChecker(string nomProgramme, IDirectoryInfo dossierPublication, IDirectoryInfo dossierLocal)
    : BaseUpdateChecker(nomProgramme, dossierPublication, null)
{
    public const string ProgrammeMaj = "MajExemple.sh";
    protected override string UpdateProgramName => ProgrammeMaj;
    protected override string UpdateConfigFileName => "MajExemple.cfg";
    protected override bool ForceToUpdate => false;
    protected override IEnumerable<string> IgnorePathOrExt => [];
    protected override bool RunUpdateProg => false;
    // Dossier de l'application installée : jamais le dossier courant
    protected override IDirectoryInfo LocalBaseDirectory => dossierLocal;
}
