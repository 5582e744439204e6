using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.Serialization;
using System.Security;
using GallaTor.Data;
using GallaTor.Diagnostics;
using GallaTor.Extensions;
using GallaTor.FastSerializer;
using GallaTor.UI.Core;

namespace GallaTor.Objets.Core
{
    /// <summary>
    /// Représente une entité de données. La classe est abstraite car destinée à servir de base pour les classes d'entités réelles. Elle regroupe les notions d'entité et d'entité de données.
    /// </summary>
    [Serializable()]
    public abstract class DataEntity : BaseEntity, IDataEntity, IReloadableEntity
    {
        #region Membres
        /// <summary>
        /// La dernière valeur de clé primaire connue dans la base de données (pour les objets qui en ont une)
        /// </summary>
        private object? _databasePrimaryKeyValue;

        /// <summary>
        /// Indicateur d'appartenance de la classe à la base de données
        /// </summary>
        private bool _estPersistant;

        /// <summary>
        /// Si l'état persistant a été retiré pendant le chargement en cours
        /// </summary>
        private bool _persistanceRetiree;

        /// <summary>
        /// Si l'objet est en cours de chargement des données
        /// </summary>
        private bool _isDataLoading;

        /// <summary>
        /// Si l'objet est en cours de rechargement des données
        /// </summary>
        private bool _isDataReloading;

        /// <summary>
        /// Si l'objet représenté par cet instance d'entité est autorisé à s'afficher (en fonction de droits particuliers de l'utilisateur courant et de la logique métier) - dans ce seul contexte de l'entité (le même objet peut être visible dans un autre contexte pour le même utilisateur)
        /// </summary>
        private bool _isAllowedAffichage;

        /// <summary>
        /// Le Guid de log SQL pour cette entité
        /// </summary>
        private Guid _spyGuid;
        #endregion

        #region Evènements
        /// <summary>
        /// Rechargement des données de l'entité en cours
        /// </summary>
        public event EventHandler? DataReloading;

        /// <summary>
        /// Rechargement des données de l'entité en cours terminé
        /// </summary>
        public event EventHandler? DataReloaded;
        #endregion

        #region Constructeurs (serialization)
        /// <summary>
        /// Constructeur de désérialisation
        /// </summary>
        /// <param name="info">Informations de sérialisation</param>
        /// <param name="context">Contexte de sérialisation</param>
        [Obsolete(DiagnosticId = "SYSLIB0051")]
        protected DataEntity(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Sérialise l'entité
        /// </summary>
        /// <param name="info">Informations de sérialisation</param>
        /// <param name="context">Contexte de sérialisation</param>
        [Obsolete(DiagnosticId = "SYSLIB0051")]
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Ecrit l'état de l'entité de données
        /// </summary>
        /// <param name="writer">Flux d'écriture</param>
        /// <param name="context">Contexte de sérialisation</param>
        protected override void InternalSerializeOwnedData(SerializationWriter writer, object context)
        {
            if (writer == null)
                throw new ArgumentNullException(nameof(writer));

            base.InternalSerializeOwnedData(writer, context);
            // Fields are written in a fixed order after the base data;
            // InternalDeserializeOwnedData must read them back in exactly this order and with the
            // same types, or every later value is misread.
            writer.Write(_estPersistant);
            writer.WriteObject(_databasePrimaryKeyValue);
            writer.Write(_isDataLoading);
            writer.Write(_isDataReloading);
            writer.Write(_isAllowedAffichage);
        }

        /// <summary>
        /// Relit l'état de l'entité de données
        /// </summary>
        /// <param name="reader">Flux de lecture</param>
        /// <param name="context">Contexte de sérialisation</param>
        protected override void InternalDeserializeOwnedData(SerializationReader reader, object context)
        {
            if (reader == null)
                throw new ArgumentNullException(nameof(reader));

            // The base must be read first because it wrote first; it also sets the flag that
            // SerializableObject checks to confirm the whole chain ran.
            base.InternalDeserializeOwnedData(reader, context);
            _estPersistant = reader.ReadBoolean();
            // Read as an untyped object because the primary key may have any type, or be null, as
            // SetObjectDatabasePrimaryKeyValue allows.
            _databasePrimaryKeyValue = reader.ReadObject();
            _isDataLoading = reader.ReadBoolean();
            _isDataReloading = reader.ReadBoolean();
            _isAllowedAffichage = reader.ReadBoolean();
        }
        #endregion

        #region Propriétés (abstraites)
        /// <summary>
        /// Fonction permettant de récupérer la DataRow permettant de recharger l'état de l'entité en cours (sauf si l'objet ne peut être rechargé en cas de rechargement de données)
        /// </summary>
        protected abstract DataRow? ReloadDataRow { get; }
        #endregion

        #region Méthodes (abstraites)
        /// <summary>
        /// Fonction permettant de charger l'état de l'entité à partir des données de la base de données
        /// </summary>
        /// <param name="dRow">DataRow à lire</param>
        /// <param name="rowPosition">Position de la ligne courante</param>
        protected abstract void FillEntityFromDataRow(DataRow dRow, int rowPosition);
        #endregion

        #region Constructeur
        /// <summary>
        /// Constructeur sans chargement de données
        /// </summary>
        protected DataEntity()
        {
            // Only this constructor sets display permission to true; the DataRow constructors
            // leave it false unless FillEntityFromDataRow or a derived class calls
            // SetIsAllowedAffichage.
            _isAllowedAffichage = true;
        }

        /// <summary>
        /// Constructeur les données de l'objet sont chargées à partir de la DataRow et de la position passés en paramètres
        /// </summary>
        /// <param name="dRow">DataRow à lire pour remplir les données de cet objet</param>
        /// <param name="rowPosition">Position de la ligne courante de la DataRow</param>
        protected DataEntity(DataRow dRow, int rowPosition)
        {
            // This runs during base construction, so the derived FillEntityFromDataRow executes
            // before the derived constructor body and its field initialisers may not yet hold
            // their intended values.
            LoadData(dRow, rowPosition);
        }

        /// <summary>
        /// Constructeur les données de l'objet sont chargées à partir de la DataRow et de la position passés en paramètres
        /// </summary>
        /// <param name="dRow">DataRow à lire pour remplir les données de cet objet</param>
        /// <param name="rowPosition">Position de la ligne courante de la DataRow</param>
        /// <param name="bNoDatastateChangeToPersistant">Indique si la modification de l'état ne doit pas provoquer le chargement complet des données (passage en état persistant)</param>
        protected DataEntity(DataRow dRow, int rowPosition, bool bNoDatastateChangeToPersistant)
        {
            // When the flag is true, EstPersistant stays false after loading, so a later Reload is
            // refused by ReloadCheck.
            LoadData(dRow, rowPosition, bNoDatastateChangeToPersistant);
        }
        #endregion

        #region Rechargement
        /// <summary>
        /// Manager de rechargements
        /// </summary>
        /// <param name="e">Arguments de l'évènement</param>
        protected virtual void OnDataReloading(EventArgs e)
        {
            // The changing notification is raised before the flag flips and the changed
            // notification after it, so listeners see the old value and then the new one.
            this.OnPropertyChanging(nameof(IsDataReloading));
            _isDataReloading = true;
            this.OnPropertyChanged(nameof(IsDataReloading));

            // Copied to a local so that a handler removed on another thread between the null check
            // and the call cannot cause a null reference.
            EventHandler? handler = DataReloading;

            handler?.Invoke(this, e);
        }

        /// <summary>
        /// Manager de rechargements passés
        /// </summary>
        /// <param name="e">Arguments de l'évènement</param>
        protected virtual void OnDataReloaded(EventArgs e)
        {
            this.OnPropertyChanging(nameof(IsDataReloading));
            _isDataReloading = false;
            this.OnPropertyChanged(nameof(IsDataReloading));

            EventHandler? handler = DataReloaded;

            handler?.Invoke(this, e);
        }

        /// <summary>
        /// Vérifie si le rechargement des données est possible, en affichant l'avertissement le cas échéant
        /// </summary>
        /// <returns>Indique si le rechargement est possible</returns>
        protected bool ReloadCheck()
        {
            return ReloadCheck(true);
        }

        /// <summary>
        /// Method permettant aux dérivés d'effectuer un test pour savoir si le rechargement des données est possible. Fonction à utiliser avant le new pour effectuer le chargement du nouvel objet.
        /// </summary>
        /// <param name="bShowWarning">Indique s'il faut afficher l'avertissement de rechargement impossible</param>
        /// <returns>Indique si le rechargement est possible</returns>
        protected virtual bool ReloadCheck(bool bShowWarning)
        {
            // Only an entity that has completed a persistent load can be reloaded; a new object,
            // or one loaded with persistence suppressed, has no row to come back from.
            if (!_estPersistant)
            {
                if (bShowWarning)
                {
                    // Warning shown to the user through UserMessage, with the concrete type name
                    // as the format argument.
                    UserMessage.MessageWarning(CB_Objets_Core.DataEntity_ReloadCheck_Warn_Titel, CB_Objets_Core.DataEntity_ReloadCheck_Warn_Message, GetType().FullName);
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Fonction permettant de recharger les données de l'entité
        /// </summary>
        /// <returns>Indique les données ont été effectivement rechargées</returns>
        public bool Reload()
        {
            // Returns false without raising any reload event when the entity is not persistent.
            if (!ReloadCheck())
            {
                return false;
            }

            // IsDataReloading becomes true before ReloadDataRow is read, so the derived getter can
            // tell it is being called for a reload.
            this.OnDataReloading(EventArgs.Empty);
            DataRow? dRow = ReloadDataRow;
            // A null row means the entity cannot be reloaded; DataReloaded is still raised so
            // IsDataReloading returns to false.
            if (dRow != null)
            {
                // Always uses row position 1 and the persistent-state update; if
                // FillEntityFromDataRow throws, neither DataLoaded nor DataReloaded is raised and
                // both flags stay true.
                LoadData(dRow, 1);
                this.OnDataReloaded(EventArgs.Empty);
                return true;
            }
            else
            {
                this.OnDataReloaded(EventArgs.Empty);
                return false;
            }
        }

        /// <summary>
        /// Méthode permettant de lever une exception indiquant que le rechargement de données n'est pas supporté par l'entité en cours
        /// </summary>
        protected void ThrowNoReloadSupportException()
        {
            throw new NotSupportedException(CB_Objets_Core.DataEntity_ReloadInvalidOperation.ToFormat(GetType().FullName));
        }
        #endregion

        #region IDataEntity membres
        /// <summary>
        /// Permet de savoir si l'entité est en cours de rechargement de données
        /// </summary>
        public bool IsDataReloading
        {
            get 
            {
                return _isDataReloading;
            }
        }

        /// <summary>
        /// Permet de savoir si en cas de L/E en base de données, le DataAccessSpy Log est actif ou non
        /// </summary>
        public static bool LoggingSqlCommands
        {
            get
            {
                return DataAccessSpy.SpyActive;
            }
        }

        /// <summary>
        /// Démarre la journalisation des requêtes SQL, sous la forme d'une partie titrée
        /// </summary>
        /// <param name="sTitreLogPart">Titre de la partie verbeuse dans les logs</param>
        /// <param name="bClearLogBefore">Indique s'il faut effacer le log de Spy avant de démarrer le logging</param>
        public void BeginLoggingSqlCommands(string sTitreLogPart, bool bClearLogBefore)
        {
            // The returned Guid is kept so that StopLoggingSqlCommands closes this entity's log
            // part; a second Begin overwrites it.
            this._spyGuid = DataAccessSpy.BeginLogging(sTitreLogPart, bClearLogBefore);
        }

        /// <summary>
        /// Met fin à la journalisation des requêtes SQL
        /// </summary>
        public void StopLoggingSqlCommands()
        {
            // If BeginLoggingSqlCommands was never called, this passes the default Guid.
            DataAccessSpy.StopLogging(this._spyGuid);
        }
        #endregion

        #region Méthodes protected
        /// <summary>
        /// Propriété récupérant la valeur de la clé primaire en base de données (pour les objets qui en ont une)
        /// </summary>
        protected internal object? DatabasePrimaryKeyValue
        {
            get
            {
                return _databasePrimaryKeyValue;
            }
        }

        /// <summary>
        /// A appeler pendant le chargement pour faire le lien entre l'objet et la base de données
        /// </summary>
        /// <param name="id">Identifiant de l'objet</param>
        protected void SetObjectDatabasePrimaryKeyValue(object? id)
        {
            SetObjectDatabasePrimaryKeyValue(id, false);
        }

        /// <summary>
        /// A appeler pendant le chargement pour faire le lien entre l'objet et la base de données
        /// </summary>
        /// <param name="id">Identifiant de l'objet</param>
        /// <param name="forceUpdate">Force la mise à jour même hors chargement de données</param>
        protected internal void SetObjectDatabasePrimaryKeyValue(object? id, bool forceUpdate)
        {
            // The key may only change while data is loading, that is inside FillEntityFromDataRow,
            // unless the caller forces it.
            if (_isDataLoading || forceUpdate)
            {
                _databasePrimaryKeyValue = id;
            }
            else
            {
                // The message names the object through LibelleObjectTypeAndId, formatted with the
                // invariant culture.
                throw new InvalidOperationException(CB_Objets_Core.DataEntity_SetObjectDatabasePrimaryKeyValue_InvalidOperationException.ToFormatInvariant(this.LibelleObjectTypeAndId));
            }
        }

        /// <summary>
        /// Indique si le chargement de données a été effectué pour cet objet
        /// </summary>
        [Browsable(false)]
        public bool EstPersistant
        {
            get
            {
                return _estPersistant;
            }
        }

        /// <summary>
        /// Méthode à appeler lorsque le chargement des données de l'objet a opéré
        /// </summary>
        protected internal virtual void SetPersistentDataLoaded()
        {
            // Virtual so that a derived class can react, but LoadData calls it before
            // OnDataLoaded, while IsDataLoading is still true.
            _estPersistant = true;
        }

        /// <summary>
        /// Méthode à appeler si un changement de type a opéré dans l'entité (et donc que l'état persistant ne doit pas être conservé après le chargement en cours)
        /// </summary>
        protected internal virtual void UnsetPersistentDataLoaded()
        {
            // Lets a derived FillEntityFromDataRow drop persistence; LoadData then does not call
            // SetPersistentDataLoaded for the current load.
            _estPersistant = false;
            _persistanceRetiree = true;
        }
        #endregion

        #region Chargement des données
        /// <summary>
        /// Indique si l'objet est en cours de chargement de données
        /// </summary>
        [Browsable(false)]
        public bool IsDataLoading
        {
            get 
            {
                return _isDataLoading;            
            }
        }

        /// <summary>
        /// Evènement lancé à la fin du chargement des données de l'objet
        /// </summary>
        public event EventHandler? DataLoaded;

        /// <summary>
        /// Evènement lancé au début du chargement des données de l'objet
        /// </summary>
        public event EventHandler? DataLoading;

        /// <summary>
        /// Processus de début de chargement des données d l'objets
        /// </summary>
        /// <param name="e">Arguments de l'évènement</param>
        protected virtual void OnDataLoading(EventArgs e)
        {
            // Setting this flag is what authorises SetObjectDatabasePrimaryKeyValue without
            // forcing.
            this.OnPropertyChanging(nameof(IsDataLoading));
            _isDataLoading = true;
            this.OnPropertyChanged(nameof(IsDataLoading));

            EventHandler? handler = DataLoading;

            handler?.Invoke(this, e);
        }

        /// <summary>
        /// Processus de fin de chargement des données d l'objets
        /// </summary>
        /// <param name="e">Arguments de l'évènement</param>
        protected virtual void OnDataLoaded(EventArgs e)
        {
            this.OnPropertyChanging(nameof(IsDataLoading));
            _isDataLoading = false;
            this.OnPropertyChanged(nameof(IsDataLoading));

            EventHandler? handler = DataLoaded;

            handler?.Invoke(this, e);
        }

        /// <summary>
        /// Méthodes de chargement de l'objet en cours, lu dans la datarow à la position donnée
        /// </summary>
        /// <param name="dRow">DataRow à lire pour remplir les données de cet objet</param>
        /// <param name="rowPosition">Position de la ligne courante de la DataRow</param>
        private void LoadData(DataRow dRow, int rowPosition)
        {
            LoadData(dRow, rowPosition, false);
        }

        /// <summary>
        /// Méthode de chargement de l'objet en cours, lu dans la datarow à la position donnée
        /// </summary>
        /// <param name="dRow">DataRow à lire pour remplir les données de cet objet</param>
        /// <param name="rowPosition">Position de la ligne courante de la DataRow</param>
        /// <param name="bNoDatastateChangeToPersistant">Refus de l'auto-déclenchement de l'état persistant</param>
        private void LoadData(DataRow dRow, int rowPosition, bool bNoDatastateChangeToPersistant)
        {
            if (dRow == null)
                throw new ArgumentNullException(nameof(dRow));

            // Order: loading flag on, fill from the row, mark persistent, loading flag off. If the
            // fill throws, IsDataLoading stays true.
            this.OnDataLoading(EventArgs.Empty);

            _persistanceRetiree = false;
            FillEntityFromDataRow(dRow, rowPosition);
            
            if (!bNoDatastateChangeToPersistant && !_persistanceRetiree)
            {
                // Skipped when the caller asks that loading not make the entity persistent, or
                // when FillEntityFromDataRow called UnsetPersistentDataLoaded.
                SetPersistentDataLoaded();
            }

            this.OnDataLoaded(EventArgs.Empty);
        }
        #endregion

        #region Méthodes : vérification chargement
        /// <summary>
        /// Méthode permettant de lever une exception indiquant que le chargement de données n'est pas supporté par l'entité en cours
        /// </summary>
        protected void ThrowNoDataLoadSupportException()
        {
            throw new NotSupportedException(CB_Objets_Core.DataEntity_DataLoadInvalidOperation.ToFormat(GetType().FullName));
        }
        #endregion

        #region IReloadableEntity
        /// <summary>
        /// Indique si l'entité est en lecture seule (par défaut oui, sauf surcharge pour une entité éditable)
        /// </summary>
        [Browsable(false)]
        public virtual bool IsReadOnly
        {
            get
            {
                // Read-only by default; editable entities override this.
                return true;
            }
        }

        /// <summary>
        /// Indique si l'instance de cet objet est autorisée à l'affichage pour l'utilisateur courant
        /// </summary>
        [Browsable(false)]
        public virtual bool IsAllowedAffichage
        {
            get
            {
                return _isAllowedAffichage;
            }
        }

        /// <summary>
        /// Modifie l'autorisation d'affichage en notifiant le changement de propriété
        /// </summary>
        /// <param name="value">Nouvelle valeur de l'autorisation</param>
        protected virtual void SetIsAllowedAffichage(bool value)
        {
            // Notifications are raised even when the value does not change.
            this.OnPropertyChanging(nameof(IsAllowedAffichage));

            _isAllowedAffichage = value;

            this.OnPropertyChanged(nameof(IsAllowedAffichage));
        }
        #endregion
    }
}
