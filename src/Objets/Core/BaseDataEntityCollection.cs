using System;
using System.Data;
using System.Reflection;
using System.Runtime.Serialization;
using GallaTor.Data;
using GallaTor.Extensions;
using GallaTor.FastSerializer;

namespace GallaTor.Objets.Core
{
    /// <summary>Classe de base représentant une collection d'objets de type entité.</summary>
    [Serializable()]
    public abstract class BaseDataEntityCollection<T> : BaseEntityCollection<T>, IDataEntityCollection, IDataQueryExecEvents where T : DataEntity
    {
        /// <summary>
        /// Set by the begin-query handler and cleared by the end and error handlers, so it reads
        /// true only while a load query is running.
        /// </summary>
        private bool _isExecutingQuery;
        private Guid _spyGuid;

        #region Constructeurs surchargeables

        /// <summary>Constructeur utilisé par la désérialisation.</summary>
        /// <param name="info">Les données de sérialisation.</param>
        /// <param name="context">Le contexte de sérialisation.</param>
        protected BaseDataEntityCollection(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Seuls les champs présents dans cette classe seront désérialisés par ce constructeur : ceux 
            // des classes héritées doivent être désérialisés dans le constructeur "protected" adéquat associé.
        }

        /// <summary>Appelé durant la sérialisation lors de la sauvegarde de l'état de l'instance.</summary>
        /// <param name="info">Les données de sérialisation.</param>
        /// <param name="context">Le contexte de sérialisation.</param>
        [System.Security.SecurityCritical]  // Satisfies infrastructure requirement
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Serializes base class being inherited.
            base.GetObjectData(info, context);
            // Les champs seront sérialisés par "InternalSerializeOwnedData" dans la classe.
            // Ainsi, ils pourront être sérialisés dans le bon ordre, surtout au niveau 
            // d'objet hérités (cas d'un nouveau champ qui apparait dans une classe intermédiaire).
        }

        protected override void InternalSerializeOwnedData(SerializationWriter writer, Object context)
        {
            if (writer == null) { throw new ArgumentNullException("writer"); }
            base.InternalSerializeOwnedData(writer, context);

            // Les champs doivent être sérialisés dans le même ordre que dans "InternalDeserializeOwnedData" !!! 
            // Si un nouveau champ apparait dans une classe héritée, créer une version de classe,
            // et sérialiser/désérialiser ce nouveau champ en conséquence (sinon l'ajout d'une nouvelle classe intermédiaire 
            // créera des bogues)

            writer.Write(_isExecutingQuery);
        }

        protected override void InternalDeserializeOwnedData(SerializationReader reader, Object context)
        {
            if (reader == null) { throw new ArgumentNullException("reader"); }
            base.InternalDeserializeOwnedData(reader, context);

            // Les champs doivent être désérialisé dans le même ordre que dans "InternalSerializeOwnedData" !!! 
            // Si un nouveau champ apparait dans une classe héritée, créer une version de classe,
            // et sérialiser/désérialiser ce nouveau champ en conséquence (sinon l'ajout d'une nouvelle classe intermédiaire 
            // créera des bogues)

            _isExecutingQuery = reader.ReadBoolean();
        }

        /// <summary>Initialise une instance nouvelle de la classe <see cref="BaseDataEntityCollection{T}"/>.</summary>
        protected BaseDataEntityCollection()
            : base()
        {
            // The deserialization constructor does not call Initialize; the flag then comes from
            // the stream.
            Initialize();
        }
        #endregion

        #region Accesseurs surchargeables

        /// <summary>Réinitialise l'état interne de l'objet.</summary>
        private void Initialize()
        {
            _isExecutingQuery = false;
        }

        /// <summary>Remplit la collection avec les données renseignées dans la table en paramètre sans vider la collection.</summary>
        /// <param name="dTable">Table de données pour initialisation de la collection.</param>
        protected virtual void InitializeCollection(DataTable dTable)
        {
            if (dTable == null) { throw new ArgumentNullException("dTable"); }

            // Allow derived classes to define a cleared collection before filling in with table elements
            Fill(false, dTable);
        }

        /// <summary>Evènement se déclenchant au début de l'exécution de la requête d'une entité.</summary>
        public event EventHandler<BeginExecQueryEventArgs> BeginExecQuery;
        /// <summary>Méthode appelée lors de l'événement 'BeginExecQuery'.</summary>
        protected virtual void OnBeginExecQuery(BeginExecQueryEventArgs e)
        {
            // The flag is set before subscribers run, so handlers already see IsExecutingQuery as
            // true.
            _isExecutingQuery = true;

            if (BeginExecQuery != null)
            {
                // Envoyer 'e' comme paramètre des accesseurs de l'événement.
                BeginExecQuery(this, e);
            }
        }

        /// <summary>Evènement se déclenchant à la fin de l'exécution de la requête d'une entité.</summary>
        public event EventHandler<EndExecQueryEventArgs> EndExecQuery;
        /// <summary>Méthode appelée lors de l'événement 'EndExecQuery'.</summary>
        protected virtual void OnEndExecQuery(EndExecQueryEventArgs e)
        {
            // The flag is cleared before notifying, so handlers of the end event see the query as
            // finished.
            _isExecutingQuery = false;

            if (EndExecQuery != null)
            {
                // Envoyer 'e' comme paramètre des accesseurs de l'événement.
                EndExecQuery(this, e);
            }
        }

        /// <summary>Evènement se déclenchant lors d'une erreur executée durant l'exécution de la requête d'une entité.</summary>
        public event EventHandler<ExecQueryErrorEventArgs> ExecQueryError;
        /// <summary>Méthode appelée lors de l'événement 'ExecQueryError'.</summary>
        protected virtual void OnExecQueryError(ExecQueryErrorEventArgs e)
        {
            // An error also ends the query state, so no end event is needed afterwards to clear
            // the flag.
            _isExecutingQuery = false;

            if (ExecQueryError != null)
            {
                // Envoyer 'e' comme paramètre des accesseurs de l'événement.
                ExecQueryError(this, e);
            }
        }
        /// <summary>Valeur indiquant si la collection exécute sa requête de chargement.</summary>
        public bool IsExecutingQuery
        {
            get { return _isExecutingQuery; }
        }

        /// <summary>Effectue une action lorsqu'une requête va être executée.</summary>
        /// <param name="sender">Objet envoyant l'évenement ('this').</param>
        /// <param name="e">Arguments de l'évenement.</param>
        internal void HandleBeginExecQuery(Object sender, GallaTor.Data.BeginExecQueryEventArgs e)
        {
            this.OnBeginExecQuery(e);
        }

        /// <summary>Effectue une action lorsqu'une requête a été exécutée.</summary>
        /// <param name="sender">Objet envoyant l'évenement ('this').</param>
        /// <param name="e">Arguments de l'évenement.</param>
        internal void HandleEndExecQuery(Object sender, GallaTor.Data.EndExecQueryEventArgs e)
        {
            this.OnEndExecQuery(e);
        }

        /// <summary>Effectue une action lorsqu'une requête génère une erreur durant son exécution.</summary>
        /// <param name="sender">Objet envoyant l'évenement ('this').</param>
        /// <param name="e">Arguments de l'évenement.</param>
        internal void HandleExecQueryError(Object sender, GallaTor.Data.ExecQueryErrorEventArgs e)
        {
            this.OnExecQueryError(e);
        }
        #endregion

        #region Méthodes virtuelles

        /// <summary>Valeur indiquant si les commandes SQL sont journalisées dans un fichier spécifique.</summary>
        public bool LoggingSqlCommands
        {
            get { return DataAccessSpy.SpyActive; }
        }

        /// <summary>Commence le suivi des requêtes SQL dans un fichier log.</summary>
        public void BeginLoggingSqlCommands(string sTitreLogPart, bool bClearLogBefore)
        {
            // The returned identifier is kept so that StopLoggingSqlCommands stops this logging
            // session; calling Stop before Begin passes an empty Guid.
            _spyGuid = DataAccessSpy.BeginLogging(sTitreLogPart, bClearLogBefore);
        }

        /// <summary>Arrête le suivi des requêtes SQL dans un fichier log.</summary>
        public void StopLoggingSqlCommands()
        {
            DataAccessSpy.StopLogging(_spyGuid);
        }

        /// <summary>Remplie la collection des entités avec une liste de DataRow.
        /// La collection est vidée lorsque <paramref name="bClearCollectionBefore"/> est à 'true'.
        /// Certains événements liés à la progression du processus sont levés lors de l'exécution de ce processus.</summary>
        /// <param name="dTable">La table de données.</param>
        public virtual void Fill(bool bClearCollectionBefore, DataTable dTable)
        {
            if (dTable == null) { throw new ArgumentNullException("dTable"); }

            // Si le nombre d'éléments dans la table est supérieur à 0, alors générer un événement 'BeginLoadData'
            Guid loadInfoGuid = Guid.NewGuid();
            // Begin and end load events are raised only for a non-empty table, while the loading
            // events fire once per row; an empty table raises none of them.
            if (dTable.Rows.Count > 0)
            {
                OnBeginLoadData(new GallaTor.Data.BeginLoadDataEventArgs(dTable.Rows.Count, loadInfoGuid));
            }

            // Prendre un verrou sur l'envoi des événements de changement de liste pour ne pas générer un grand nombre d'événements lors de ce processus de population
            Guid listChangedLock = this.LockListChangedEvent();

            // Vider la collection si nécessaire (sans lever d'événement d'envoie de champ (qui est batché))
            if (bClearCollectionBefore)
            {
                this.Clear();
            }

            // Remplir la collection avec les données de la base
            object entity; int i = 0;
            foreach (DataRow dr in dTable.Rows)
            {
                // Push index to keep original query order for future save process
                i++;

                // Instanciation de l'objet
                entity = this.ItemType.CreateInstance(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic, dr, i);

                // Chargement de l'objet selon le type générique et récupérer l'objet à charger en retour pour envisager les cas de figures suivants :
                // - l'objet est 'null' (il n'est pas disponible)
                // - l'objet est récupéré depuis un cache en mémoire au lieu d'être instancié depuis 'dTable'
                //   Dans ce dernier cas, certains tests comme la vérification de la structure de données de l'entité sont contournés
                entity = this.ProcessLoadingElement((T)entity);

                // Déterminer si l'élément doit figurer dans la collection
                if (this.CheckElementLoading((T)entity)) { base.Add((T)entity); }

                // Evènement de retour du chargement de l'objet en cours
                OnDataLoading(new DataLoadingEventArgs(i, dTable.Rows.Count, loadInfoGuid));
            }

            // Relâcher le verrou sur l'envoi des événements de changement de liste
            this.UnlockListChangedEvent(listChangedLock);

            // Generer l'événement en informant que tout est Ok
            if (dTable.Rows.Count > 0)
            {
                OnEndLoadData(new GallaTor.Data.EndLoadDataEventArgs(loadInfoGuid));
            }

        }

        /// <summary>Recharge toutes les données de chaque entité.
        /// Retourne vrai lorsque tout s'est déroulé correctement, faux sinon.</summary>
        public bool ReloadAll()
        {
            bool isOK = true;

            // Prendre un verrou sur l'envoi des événements de changement de liste pour ne pas générer un grand nombre d'événements lors du processus en cascade
            Guid idLock = this.LockListChangedEvent();
            // Every active item is reloaded even after a failure; the result is false if any
            // single reload failed.
            foreach (T objeToReload in this.ActiveItems)
            {
                if (!objeToReload.Reload())
                { isOK = false; }
            }
            this.UnlockListChangedEvent(idLock);

            return isOK;
        }

        /// <summary>Retrouve l'index d'un objet actif via sa clé primaire en base de données.
        /// Renvoie l'index de l'élément, ou -1 si non trouvé.</summary>
        /// <param name="primaryKey">La clé primaire de l'élément.</param>
        public int FindObjectIndexByDatabasePrimaryKey(object primaryKey)
        {
            // The search scans Items, not only active items, and matches with Equals on the stored
            // key, so the key type must match exactly (for example a boxed int does not equal a
            // boxed long).
            if (this.Items.Count == 0) { return -1; }

            for (int i = 0, n = (this.Items.Count - 1); i <= n; i++)
            {
                if (this.Items[i].DatabasePrimaryKeyValue != null)
                {
                    if (this.Items[i].DatabasePrimaryKeyValue.Equals(primaryKey)) { return i; }
                }
            }

            return -1;
        }

        /// <summary>Abonne le gestionnaire aux événements de traitement de données de l'entité.</summary>
        /// <param name="entity">L'entité émettrice des événements.</param>
        /// <param name="handler">Le gestionnaire d'événements.</param>
        protected static void ConnectDataProcessingEvents(IDataProcessingBasicEvent entity, EventHandler<DataProcessingEventArgs> handler)
        {
            // A null handler or a null source does nothing, so callers may pass optional objects
            // without checking.
            if (handler == null) { return; }

            if (entity != null) { entity.DataProcessingEventOccured += handler; }
        }

        /// <summary>Désabonne le gestionnaire des événements de traitement de données de l'entité.</summary>
        /// <param name="entity">L'entité émettrice des événements.</param>
        /// <param name="handler">Le gestionnaire d'événements.</param>
        protected static void DisconnectDataProcessingEvents(IDataProcessingBasicEvent entity, EventHandler<DataProcessingEventArgs> handler)
        {
            if (handler == null) { return; }

            if (entity != null) { entity.DataProcessingEventOccured -= handler; }
        }

        /// <summary>Abonne le gestionnaire aux événements de traitement de données de l'entité et du traitement associé.</summary>
        /// <param name="entity">L'entité émettrice des événements.</param>
        /// <param name="worker">Le traitement émetteur des événements.</param>
        /// <param name="handler">Le gestionnaire d'événements.</param>
        protected static void ConnectDataProcessingEvents(IDataProcessingBasicEvent entity, IDataProcessingBasicEvent worker, EventHandler<DataProcessingEventArgs> handler)
        {
            if (handler == null) { return; }

            if (entity != null) { entity.DataProcessingEventOccured += handler; }
            if (worker != null) { worker.DataProcessingEventOccured += handler; }
        }

        /// <summary>Désabonne le gestionnaire des événements de traitement de données de l'entité et du traitement associé.</summary>
        /// <param name="entity">L'entité émettrice des événements.</param>
        /// <param name="worker">Le traitement émetteur des événements.</param>
        /// <param name="handler">Le gestionnaire d'événements.</param>
        protected static void DisconnectDataProcessingEvents(IDataProcessingBasicEvent entity, IDataProcessingBasicEvent worker, EventHandler<DataProcessingEventArgs> handler)
        {
            if (handler == null) { return; }

            if (entity != null) { entity.DataProcessingEventOccured -= handler; }
            if (worker != null) { worker.DataProcessingEventOccured -= handler; }
        }
        #endregion
    }
}
