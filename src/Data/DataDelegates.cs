using System;
using System.Data.Common;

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
