using System;
using System.Data.Common;
using GallaTor.Objets.Core;

namespace GallaTor.Data;

/// <summary>
/// Represente un objet permettant de récuper les paramètres des evenements correspondant à 
/// <see cref="DBWorker.OnBeginLoadData"/>
/// </summary>
public sealed class BeginLoadDataEventArgs : EventArgs
{
    #region Properties
    /// <summary>
    /// processUniqueId lets listeners match this begin event with the later events of the same
    /// load.
    /// </summary>
    public BeginLoadDataEventArgs(int iTotal, Guid processUniqueId)
    {
        Total = iTotal;
        ProcessUniqueId = processUniqueId;
    }
    /// <summary>
    /// Nombre total d'élément
    /// </summary>
    public int Total { get; private set; }

    /// <summary>
    /// Guid de traitement de l'evenement. Permet d'unifier les messages du OnLoadData et OnFinishLoadData
    /// </summary>
    public Guid ProcessUniqueId { get; private set; }
    #endregion
}

/// <summary>
/// Event data raised before a query runs. ProcessUniqueId pairs it with the matching end-of-query
/// event.
/// </summary>
public sealed class BeginExecQueryEventArgs : EventArgs
{
    #region Properties
    public BeginExecQueryEventArgs(DbCommand oCmd, Guid processUniqueId)
    {
        DBCommand = oCmd;
        ProcessUniqueId = processUniqueId;
    }
    /// <summary>
    /// Commande SQL
    /// </summary>
    public DbCommand DBCommand { get; private set; }

    /// <summary>
    /// Guid de traitement de l'evenement. Permet d'unifier les messages entre OnOnExecQuery et OnFinishExecQuery
    /// </summary>
    public Guid ProcessUniqueId { get; private set; }
    #endregion
}

/// <summary>
/// Event data raised for each step of a load. ProcessUniqueId pairs it with the begin and end
/// events of the same load.
/// </summary>
public sealed class DataLoadingEventArgs : EventArgs
{
    #region Properties
    public DataLoadingEventArgs(int iPosition, int iTotal, Guid processUniqueId)
    {
        Position = iPosition;
        Total = iTotal;
        ProcessUniqueId = processUniqueId;
    }
    /// <summary>
    /// Position de l'élément en cours de chargement
    /// </summary>
    public int Position { get; private set; }

    /// <summary>
    /// Nombre total d'élément
    /// </summary>
    public int Total { get; private set; }

    /// <summary>
    /// Guid de traitement de l'evenement. Permet d'unifier les messages du OnLoadData et OnFinishLoadData
    /// </summary>
    public Guid ProcessUniqueId { get; private set; }
    #endregion
}

/// <summary>
/// Event data raised at the end of a load, with the Guid of its begin event.
/// </summary>
public sealed class EndLoadDataEventArgs : EventArgs
{
    #region Properties
    public EndLoadDataEventArgs(Guid processUniqueId)
    {
        ProcessUniqueId = processUniqueId;
    }

    /// <summary>
    /// Guid de traitement de l'evenement. Permet d'unifier les messages du OnLoadData et OnFinishLoadData
    /// </summary>
    public Guid ProcessUniqueId { get; private set; }
    #endregion
}

/// <summary>
/// Event data raised after a query ran, with the Guid of its begin event.
/// </summary>
public sealed class EndExecQueryEventArgs : EventArgs
{
    #region Properties
    public EndExecQueryEventArgs(DbCommand oCmd, Guid processUniqueId)
    {
        DBCommand = oCmd;
        ProcessUniqueId = processUniqueId;
    }
    /// <summary>
    /// Commande SQL
    /// </summary>
    public DbCommand DBCommand { get; private set; }

    /// <summary>
    /// Guid de traitement de l'evenement. Permet d'unifier les messages entre OnOnExecQuery et OnFinishExecQuery
    /// </summary>
    public Guid ProcessUniqueId { get; private set; }
    #endregion
}

/// <summary>
/// Event data raised when a query fails, with the exception and the Guid of its begin event.
/// </summary>
public sealed class ExecQueryErrorEventArgs : EventArgs
{
    #region Properties
    public ExecQueryErrorEventArgs(DbCommand oCmd, Exception ex, Guid processUniqueId)
    {
        DBCommand = oCmd;
        Exception = ex;
        ProcessUniqueId = processUniqueId;
    }
    /// <summary>
    /// Commande SQL
    /// </summary>
    public DbCommand DBCommand { get; private set; }

    /// <summary>
    /// Exception levée par la requête
    /// </summary>
    public Exception Exception { get; private set; }

    /// <summary>
    /// Guid de traitement de l'evenement. Permet d'unifier les messages entre OnOnExecQuery et OnFinishExecQuery
    /// </summary>
    public Guid ProcessUniqueId { get; private set; }
    #endregion
}

/// <summary>
/// Event data shared by the loading and query-execution events, carrying which of them occurred.
/// </summary>
public sealed class DataProcessingEventArgs : EventArgs
{
    #region Properties
    public DataProcessingEventArgs(DataProcessingEventType eventType)
    {
        EventType = eventType;
    }
    /// <summary>
    /// Type d'événement survenu
    /// </summary>
    public DataProcessingEventType EventType { get; private set; }
    #endregion
}
