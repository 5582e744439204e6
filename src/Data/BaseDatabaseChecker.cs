/*
 * Checks at startup that a database server can be reached and that the database's stored version
 * matches the version the library expects. A public CheckDatabase call first probes the server
 * with a plain TCP connection. It then asks the worker to open a database connection, reads the
 * version and compares it with CurrentLibraryVersion. Every failure path disposes SplashForm,
 * shows a message box and writes a log entry. In debug mode a missing or mismatched version only
 * raises a warning and the check still succeeds; otherwise it returns false.
 */
using GallaTor.Common;
using GallaTor.Extensions;
using GallaTor.UI.Core;

using System;
using System.Net.Sockets;

namespace GallaTor.Data;

/// <summary>
/// represente un objet permettant de verifier une version de base de données par rapport à la librairie
/// </summary>
/// <typeparam name="TWorker"></typeparam>
public abstract class BaseDatabaseChecker<TWorker>
    : IDatabaseChecker
    where TWorker : DBWorker
{
    /// <summary>
    /// Worker given by the derived class; it opens the connection and supplies the database name
    /// and version used in every message and log line.
    /// </summary>
    private readonly TWorker _databaseWorker;

    #region Constructor
    protected BaseDatabaseChecker(TWorker databaseWorker
        , int currentLibraryVersion
        )
    {
        // The worker is dereferenced in every check and message, so a null one is refused here
        // rather than failing later.
        if (databaseWorker == null) throw new ArgumentNullException(nameof(databaseWorker));
        
        _databaseWorker = databaseWorker;

        CurrentLibraryVersion = currentLibraryVersion;
    }
    #endregion

    public DBWorker DatabaseWorker
    {
        get
        {
            return _databaseWorker;
        }
    }

    /// <summary>
    /// Expected database version, fixed at construction; outside debug mode a database reporting
    /// any other version fails the check.
    /// </summary>
    public int CurrentLibraryVersion { get; private set; }

    #region Public Methods
    /// <summary>
    /// Permet le test de connectivité avec la base de donnée
    /// </summary>
    public bool CheckDatabase(string serverNameOrIp, int serverPort, int timeOut)
    {
        // The TCP probe runs first, and a failed probe stops the database check from being
        // attempted. This overload always checks the database in release mode.
        if (!this.InternalCheckDatabaseServer(serverNameOrIp, serverPort, timeOut))
            return false;

        return this.InternalCheckDatabase(false);
    }
    /// <summary>
    /// Permet le test de connectivité avec la base de donnée
    /// </summary>
    public bool CheckDatabase(string serverNameOrIp, int serverPort, int timeOut, bool isDebugMode)
    {
        if (!this.InternalCheckDatabaseServer(serverNameOrIp, serverPort, timeOut))
            return false;

        return this.InternalCheckDatabase(isDebugMode);
    }
    #endregion

    /// <summary>
    /// Optional window that is disposed before each error or warning message is shown; null is
    /// allowed because every use goes through ?.
    /// </summary>
    public IDisposable? SplashForm { get; set; }

    #region Private Methods
    bool InternalCheckDatabaseServer(string serverNameOrIp, int serverPort, int timeOut)
    {
        // An empty host or a port of 0 skips the probe and reports success, which leaves the
        // decision to the database check.
        if (string.IsNullOrEmpty(serverNameOrIp))
            return true;

        if (serverPort == 0)
            return true;

        using (TcpClient client = new TcpClient())
        {
            // Task.Wait returns false if no connection is made within timeOut milliseconds. A
            // refused or unresolvable host throws instead, and the empty catch lets both cases
            // reach the same error report below.
            try
            {
                // Tester la connectivité serveur
                if (client.ConnectAsync(serverNameOrIp, serverPort).Wait(timeOut))
                    return true;
            }
            catch
            {
                // On ne fait rien on arrive à connexion ou tiemout, on laisse la suite se faire pour avoir le log complet
            }

            // Erreur de connexion serveur

            // Affichage message d'erreur
            var server = $"{serverNameOrIp.Trim()}:{serverPort}";
            this.SplashForm?.Dispose();
            // The message names the server as the trimmed host and the port joined by a colon:
            // host "dbserver " and port 1433 give "dbserver:1433".
            UserMessage.MessageCritical(CB_Data.BaseDatabaseChecker_InternalCheckDatabaseServer_ServerConnectError_Titel, CB_Data.BaseDatabaseChecker_InternalCheckDatabaseServer_ServerConnectError_Message.ToFormatInvariant(server));

            // log erreur serveur
            MessageLogger.Logger(LogMode.BigLogTitle, CB_Data.BaseDatabaseChecker_InternalCheckDatabaseServer_ServerConnectError_LogMessage.ToFormatInvariant(_databaseWorker.DatabaseName));

            // Returning false makes CheckDatabase stop before it touches the database.
            return false;
        }
    }

    /// <summary>
    /// Permet la verification de la BD
    /// </summary>
    bool InternalCheckDatabase(bool isDebugMode)
    {
        // A failed connection skips all version checks and goes straight to the else branch near
        // the end.
        if (_databaseWorker.CheckConnection())
        {
            MessageLogger.Logger(LogMode.BigLogTitle, CB_Data.BaseDatabaseChecker_InternalCheckDatabaseServer_DbBeginTests_LogMessage.ToFormatInvariant(_databaseWorker.DatabaseName));
            DBVersion dbVersion = _databaseWorker.DatabaseVersion;
            // An unset version appears as "ERROR" in the log and messages instead of its ToString
            // text.
            string strDBVersion = dbVersion.IsSet ? dbVersion.ToString() : "ERROR";

            MessageLogger.Logger(LogMode.NewLineWithHour, CB_Data.BaseDatabaseChecker_InternalCheckDatabase_CurrentVersion_LogMessage.ToFormatInvariant(CurrentLibraryVersion));

            MessageLogger.Logger(LogMode.NewLineWithHour, CB_Data.BaseDatabaseChecker_InternalCheckDatabase_SearchDbVersion_LogMessage.ToFormatInvariant(_databaseWorker.DatabaseName, strDBVersion));

            // There are four outcomes: no version found, database newer, database older, or equal.
            // With CurrentLibraryVersion 12, a database at 13 takes the newer branch, one at 11
            // the older branch, and one at 12 succeeds.
            if (!dbVersion.IsSet)
            {
                // BD ne contenant pas la table des versions ou pas remplie
                this.SplashForm?.Dispose();
                // Debug mode shows a warning, logs the failure and still returns true, so the
                // caller carries on against this database.
                if (isDebugMode)
                {
                    UserMessage.MessageWarning(CB_Data.BaseDatabaseChecker_InternalCheckDatabase_WarnVersionNotFound_Titel
                        , (CB_Data.BaseDatabaseChecker_InternalCheckDatabase_WarnVersionNotFound_Message + CB_Data.BaseDatabaseChecker_InternalCheckDatabase_Warn_DebugSuffix_Message).ToFormatInvariant(_databaseWorker.DatabaseName)
                        );

                    MessageLogger.Logger(LogMode.BigLogTitle, CB_Data.BaseDatabaseChecker_InternalCheckDatabase_DbCheckFailed_LogMessage.ToFormatInvariant(_databaseWorker.DatabaseName));
                    return true;
                }
                else
                {
                    // Outside debug mode two critical messages follow. Control then leaves the if
                    // chain and reaches the failure log and the false return at the end.
                    UserMessage.MessageCritical(CB_Data.BaseDatabaseChecker_InternalCheckDatabase_WarnVersionNotFound_Titel
                        , CB_Data.BaseDatabaseChecker_InternalCheckDatabase_WarnVersionNotFound_Message.ToFormatInvariant(_databaseWorker.DatabaseName)
                        );
                    this.SplashForm?.Dispose();
                    UserMessage.MessageCritical(CB_Data.Erreur, CB_Data.BaseDatabaseChecker_InternalCheckDatabase_UnableToVerifyDb_LogMessage.ToFormatInvariant(_databaseWorker.DatabaseName));
                }
            }
            else if (dbVersion > CurrentLibraryVersion)
            {
                // BD plus récente que les composants
                this.SplashForm?.Dispose();
                // Same debug/release split as above; the release message appends a release suffix
                // in place of the debug one.
                if (isDebugMode)
                {
                    UserMessage.MessageWarning(CB_Data.BaseDatabaseChecker_InternalCheckDatabase_WarnOldComponents_Titel
                    , (CB_Data.BaseDatabaseChecker_InternalCheckDatabase_WarnDbNewerThanComponents_Message + CB_Data.BaseDatabaseChecker_InternalCheckDatabase_Warn_DebugSuffix_Message).ToFormatInvariant(_databaseWorker.DatabaseName, strDBVersion, CurrentLibraryVersion)
                    );
                    MessageLogger.Logger(LogMode.BigLogTitle, CB_Data.BaseDatabaseChecker_InternalCheckDatabase_DbCheckFailed_LogMessage.ToFormatInvariant(_databaseWorker.DatabaseName));
                    return true;
                }
                else
                    UserMessage.MessageCritical(CB_Data.BaseDatabaseChecker_InternalCheckDatabase_WarnOldComponents_Titel
                        , (CB_Data.BaseDatabaseChecker_InternalCheckDatabase_WarnDbNewerThanComponents_Message + CB_Data.BaseDatabaseChecker_InternalCheckDatabase_Warn_ReleaseSuffix_Message).ToFormatInvariant(_databaseWorker.DatabaseName, strDBVersion, CurrentLibraryVersion)
                        );
            }
            else if (dbVersion < CurrentLibraryVersion)
            {
                // BD plus ancienne que les composants
                this.SplashForm?.Dispose();
                // Same split again; here the release message carries no suffix.
                if (isDebugMode)
                {
                    UserMessage.MessageWarning(CB_Data.BaseDatabaseChecker_InternalCheckDatabase_WarnOldComponents_Titel
                        , (CB_Data.BaseDatabaseChecker_InternalCheckDatabase_BaseDatabaseChecker_InternalCheckDatabase_WarnDbOlderThanComponents_Message + CB_Data.BaseDatabaseChecker_InternalCheckDatabase_Warn_DebugSuffix_Message).ToFormatInvariant(_databaseWorker.DatabaseName, strDBVersion, CurrentLibraryVersion)
                        );
                    MessageLogger.Logger(LogMode.BigLogTitle, CB_Data.BaseDatabaseChecker_InternalCheckDatabase_DbCheckFailed_LogMessage.ToFormatInvariant(_databaseWorker.DatabaseName));
                    return true;
                }
                else
                    UserMessage.MessageCritical(CB_Data.BaseDatabaseChecker_InternalCheckDatabase_WarnOldComponents_Titel
                        , CB_Data.BaseDatabaseChecker_InternalCheckDatabase_BaseDatabaseChecker_InternalCheckDatabase_WarnDbOlderThanComponents_Message.ToFormatInvariant(_databaseWorker.DatabaseName, strDBVersion, CurrentLibraryVersion)
                        );
            }
            else
            {
                // BD de la même version que les composants => Tout est OK !
                MessageLogger.Logger(LogMode.BigLogTitle, CB_Data.BaseDatabaseChecker_InternalCheckDatabase_DbTestsSuccess_LogMessage.ToFormatInvariant(_databaseWorker.DatabaseName));
                // Outside debug mode, only an exact version match returns true.
                return true;
            }
        }
        else
        {
            // On a connection failure no version is read, and only the connection error is shown.
            this.SplashForm?.Dispose();
            UserMessage.MessageCritical(CB_Data.BaseDatabaseChecker_InternalCheckDatabaseServer_DbConnectError_Titel, CB_Data.BaseDatabaseChecker_InternalCheckDatabaseServer_DbConnectError_Message.ToFormatInvariant(_databaseWorker.DatabaseName));
        }

        // Common exit for release-mode mismatches and connection failures: it logs that the tests
        // failed and returns false.
        MessageLogger.Logger(LogMode.BigLogTitle, CB_Data.BaseDatabaseChecker_InternalCheckDatabase_DbTestsFailed_LogMessage.ToFormatInvariant(_databaseWorker.DatabaseName));
        return false;
    }
    #endregion

}
