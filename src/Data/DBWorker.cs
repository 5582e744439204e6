using System;
using System.Data.Common;
using System.Globalization;
using GallaTor.Data.Common;
using GallaTor.Diagnostics;

namespace GallaTor.Data;

/// <summary>
/// Classe de base des objets d'accès à une base de données (ADO.NET). Ce qui est propre à une base
/// (son nom, la création de sa connexion, la requête qui lit sa version) est fourni par la classe
/// dérivée de l'application.
/// </summary>
public abstract class DBWorker
{
    /// <summary>
    /// Base de données traitée par cet objet.
    /// </summary>
    public abstract DatabaseName DatabaseName { get; }

    /// <summary>
    /// Crée une connexion (non ouverte) à la base de données.
    /// </summary>
    protected abstract DbConnection CreateConnection();

    /// <summary>
    /// Requête qui lit la version du schéma de la base (une seule valeur entière).
    /// </summary>
    protected abstract string DatabaseVersionQuery { get; }

    /// <summary>
    /// Ouvre puis ferme une connexion à la base de données.
    /// </summary>
    /// <returns>Vrai si la connexion a pu être ouverte.</returns>
    public bool CheckConnection()
    {
        try
        {
            using (DbConnection cn = CreateConnection())
            {
                cn.Open();
                cn.Close();
            }
            return true;
        }
        catch (DbException)
        {
            return false;
        }
    }

    /// <summary>
    /// Version du schéma de la base, lue par <see cref="DatabaseVersionQuery"/>. Non renseignée
    /// (<see cref="DBVersion.IsSet"/> faux) quand la table des versions est absente ou vide.
    /// </summary>
    public DBVersion DatabaseVersion
    {
        get
        {
            using (DbConnection cn = CreateConnection())
            {
                cn.Open();
                using (DbCommand cmd = cn.CreateCommand())
                {
                    cmd.CommandText = DatabaseVersionQuery;
                    DataAccessSpy.LogCommand(cmd);
                    object result;
                    try
                    {
                        result = cmd.ExecuteScalar();
                    }
                    catch (DbException)
                    {
                        // Table des versions absente
                        return default;
                    }

                    if (result == null || result == DBNull.Value)
                    {
                        return default;
                    }

                    return new DBVersion(Convert.ToInt32(result, CultureInfo.InvariantCulture));
                }
            }
        }
    }
}
