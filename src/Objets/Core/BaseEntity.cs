using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.Serialization;
using GallaTor.Extensions;
using GallaTor.FastSerializer;
using GallaTor.Hosting;

namespace GallaTor.Objets.Core
{
    /// <summary>Classe de base pour les entités.</summary>
    [Serializable()]
    public abstract class BaseEntity : SerializablePropertyTrackingObject, IEntity, IComparer, IEditableObject
    {
        private bool _inTransaction;
        private bool _isNew;
        // Spécifique à la classe BaseEntity
        private bool _selected;

        /// <summary>Identifiant unique de l'instance.</summary>
        private string _objectId;

        // Spécifique à la classe BaseEntity
        [NonSerialized]
        private IList _parent;

        /// <summary>Type de l'entité métier.</summary>
        /// <returns>Type de l'entité métier.</returns>
        public abstract string TypeEntiteMetier { get; }
        /// <summary>Identité de l'entité métier.</summary>
        /// <returns>Identité de l'entité métier.</returns>
        public abstract string IdentiteEntiteMetier { get; }

        #region Constructeurs surchargeables

        /// <summary>Constructeur utilisé par la désérialisation.</summary>
        /// <param name="info">Les données de sérialisation.</param>
        /// <param name="context">Le contexte de sérialisation.</param>
        [Obsolete(DiagnosticId = "SYSLIB0051")]
        protected BaseEntity(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Seuls les champs présents dans cette classe seront désérialisés par ce constructeur : 
            // ceux des classes héritées doivent être désérialisés dans le constructeur "protected" 
            // adéquat associé.
        }

        /// <summary>Appelé durant la sérialisation lors de la sauvegarde de l'état de l'instance.</summary>
        /// <param name="info">Les données de sérialisation.</param>
        /// <param name="context">Le contexte de sérialisation.</param>
        [Obsolete(DiagnosticId = "SYSLIB0051")]
        [System.Security.SecurityCritical]  // Satisfies infrastructure requirement
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Serializes base class being inherited.
            base.GetObjectData(info, context);
            // Les champs seront sérialisés par "InternalSerializeOwnedData" dans la classe.
            // Ainsi, ils pourront être sérialisés dans le bon ordre, surtout au niveau 
            // d'objet hérités (cas d'un nouveau champ qui apparait dans une classe 
            // intermédiaire).
        }

        protected override void InternalSerializeOwnedData(SerializationWriter writer, Object context)
        {
            if (writer == null) { throw new ArgumentNullException("writer"); }
            base.InternalSerializeOwnedData(writer, context);

            // Les champs doivent être sérialisés dans le même ordre que dans 
            // "InternalDeserializeOwnedData" !!! 
            // Si un nouveau champ apparait dans une classe héritée, créer une version 
            // de classe,
            // et sérialiser/désérialiser ce nouveau champ en conséquence (sinon 
            // l'ajout d'une nouvelle classe intermédiaire 
            // créera des bogues)

            writer.Write(_inTransaction);
            // The three flags, the identifier and Tag are written in this order and read back in
            // the same order; Tag goes through WriteObject, so its runtime type must be
            // serializable by the writer.
            writer.Write(_isNew);
            // Spécifique à la classe BaseEntity
            writer.Write(_selected);
            writer.WriteOptimized(_objectId);

            writer.WriteObject(Tag);
        } // InternalSerializeOwnedData

        protected override void InternalDeserializeOwnedData(SerializationReader reader, 
            Object context)
        {
            if (reader == null) { throw new ArgumentNullException("reader"); }
            base.InternalDeserializeOwnedData(reader, context);

            // Les champs doivent être désérialisé dans le même ordre que dans 
            // "InternalSerializeOwnedData" !!! 
            // Si un nouveau champ apparait dans une classe héritée, créer une 
            // version de classe,
            // et sérialiser/désérialiser ce nouveau champ en conséquence (sinon 
            // l'ajout d'une nouvelle classe intermédiaire 
            // créera des bogues)
            _inTransaction = reader.ReadBoolean();
            _isNew = reader.ReadBoolean();
            // Spécifique à la classe BaseEntity
            _selected = reader.ReadBoolean();
            // The identifier is written with WriteOptimized but read with ReadString; this only
            // works if the writer's encoding for this value matches what ReadString expects.
            _objectId = reader.ReadString();

            // Copie directe de l'objet stocké pour utiliser le nouvel objet fraichement 
            // généré (et,
            // par exemple, ne pas avoir un cadre de structure caduque s'il est désérialisé 
            // d'une version de lib n'ayant pas une structure identique, cf BaseDataEntity)
            Tag = reader.ReadObject();
        }

        /// <summary>Initialise une instance nouvelle de la classe <see cref="BaseEntity"/>.</summary>
        protected BaseEntity()
        {
            // Initialiser certains champs couramment utilisés dans les classes dérivées.
            _isNew = true;
            // Spécifique à la classe BaseEntity
            _selected = true;
            // A new entity starts as new and selected, with a fresh GUID as its identifier.
            _objectId = System.Guid.NewGuid().ToString();
        }
        #endregion

        #region Accesseurs surchargeables

        /// <summary>Compare deux instances de classe.</summary>
        /// <param name="x">Une instance de la classe à comparer.</param>
        /// <param name="y">Une instance de la classe à comparer.</param>
        /// <returns>Un nombre de type int :
        /// <list type="bullet">
        ///     <item>0 : les instances sont équivalentes (même valeur présente dans chaque champ)</item>
        ///     <item>1 : les instances sont différentes (au moins une différence entre deux valeurs de champs)</item>
        ///     <item>-1 : l'instance 'x' a une valeur à 'null', mais pas l'instance 'y'</item>
        /// </list></returns>
        public int Compare(object x, object y)
        {
            int retour;
            // Null ordering: both null give 0, only x null gives -1, only y null gives 1;
            // otherwise equal references or Equals give 0 and any difference gives 1, so this is
            // not a sort order.
            if (x == null & y == null) { retour = 0; }
            else if (x == null & y != null) { retour = -1; }
            else if (x != null & y == null) { retour = 1; }
            else if (x == y) { retour = 0; }
            else { retour = ((x != null) && (x.Equals(y))) ? 0 : 1; }

            return retour;
        }

        /// <summary>Valeur indiquant si la transaction de modification est active.</summary>
        /// <returns>Valeur indiquant si la transaction de modification est active (true) ou non (false).</returns>
        protected bool EditTransactionActive { get { return _inTransaction; } }

        /// <summary>Valeur indiquant si la transaction en cours concerne un objet nouveau.</summary>
        /// <returns>Valeur indiquant si l'objet de la transaction est nouveau (true) ou non (false).</returns>
        protected bool EditEstNouveau { get { return _isNew; } }
        #endregion

        #region Méthodes virtuelles

        /// <summary>Evenement ordonnant le démarrage d'une transaction d'édition.</summary>
        public virtual void BeginEdit()
        {
            // Lancer la transaction seulement si elle n'a pas démarrée 
            // (opération idempotente)
            if (!_inTransaction)
            {
                _inTransaction = true;
            }
        }

        /// <summary>Evènement annulant une transaction commencée via <see cref="BeginEdit"/>. 
        /// Active l'état nouveau si besoin.</summary>
        public virtual void CancelEdit()
        {
            // Cancelling a new entity also removes it from its parent list and clears the new
            // flag, so a later cancel does not remove it again.
            _inTransaction = false;

            // Spécifique à la classe BaseEntity
            if (_isNew)
            {
                _isNew = false;
                // Supprimer "l'état nouveau" si cet élément doit être supprimé de 
                // sa liste parente
                if (_parent != null)
                {
                    _parent.Remove(this);
                }
            }
        }

        /// <summary>Evènement confirmant une transaction commencée via <see cref="BeginEdit"/>. 
        /// Supprime l'état nouveau (cf <see cref="CancelEdit"/>) si besoin.</summary>
        public virtual void EndEdit()
        {
            _inTransaction = false;

            // Committing clears the new flag, so a later CancelEdit no longer removes the entity
            // from its parent.
            _isNew = false;

            // Spécifique à la classe BaseEntity : ne rien faire avec la variable d'état sélectionné
        }

        /// <summary>Evènement se déclenchant lors de la modification de l'état de sélection.</summary>
        public event EventHandler SelectedChanged;

        /// <summary>Méthode appelée lors de l'événement 'SelectedChanged'.</summary>
        /// <param name="e">Les arguments de l'événement.</param>
        protected virtual void OnSelectedChanged(EventArgs e)
        {
            if (SelectedChanged != null)
            {
                // Envoyer 'e' comme paramètre des accesseurs de l'événement.
                SelectedChanged(this, e);
            }
        }

        /// <summary>Accesseur (get) et mutateur (set) sur la valeur indiquant si l'entité est sélectionnée
        /// (pour la représentation interactive de celle-ci dans une interface utilisateur).
        /// Déclenche les événements 'PropertyChanging',‘PropertyChanged’ et ‘SelectedChanged’.</summary>
        public bool Selected
        {
            get { return _selected; }
            set
            {
                // Events fire only on an actual change, in the order PropertyChanging, assignment,
                // PropertyChanged, then SelectedChanged.
                if (_selected != value)
                {
                    // "PropertyChanging"
                    OnPropertyChanging("Selected");

                    _selected = value;

                    // "PropertyChanged"
                    OnPropertyChanged("Selected");

                    // "SelectedChanged"
                    OnSelectedChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>Accesseur (get) sur l'identifiant unique de chaque instance.</summary>
        /// <remarks>La valeur de chaque identifiant est unique pour chaque instance, que l'application soit 
        /// en cours d'exécution, par sauvegarde des objets, fermeture de l'application et réouverture des objets.</remarks>
        [System.ComponentModel.Browsable(false)]
        public string ObjectId { get { return _objectId; } }

        /// <summary>Accesseur (get) sur la concaténation du type de l'objet et son identifiant unique 
        /// de chaque instance.</summary>
        [System.ComponentModel.Browsable(false)]
        public string LibelleObjectTypeAndId { get { return GetType().FullName + " {" + _objectId + "}"; } }

        // !!! Hack alert !!!
        // Utilisé pour la lib CollectionUtils seulement
        internal void ReplaceObjectId(Guid id)
        {
            // This replaces the identifier that is otherwise fixed at construction or
            // deserialization.
            _objectId = id.ToString();
        }

        /// <summary>Accesseur (get) et mutateur (set) sur l'élément parent à l'élément courant.
        /// Déclenche les événements 'PropertyChanging' et ‘PropertyChanged’.</summary>
        [System.ComponentModel.Browsable(false)]
        public object Parent
        {
            get { return _parent; }
            set
            {
                OnPropertyChanging("Parent");

                try
                {
                    // Any value that is not an IList, including null, leaves the parent as null;
                    // the change events fire even when the value is the same.
                    _parent = (IList)value;
                }
                catch (InvalidCastException)
                {
                    // Not a collection : set "_parent" to "null"
                    _parent = null;
                }

                OnPropertyChanged("Parent");
            }
        }

        /// <summary>Renvoie la concaténation des informations Type et Identité des entités métiers, séparées par un espace.</summary>
        public string EntiteMetier
        {
            get
            {
                return "{0} {1}".ToFormatInvariant(this.TypeEntiteMetier, this.IdentiteEntiteMetier);
            }
        }

        /// <summary>Accesseur (get) et mutateur (set) sur l'objet de tag de l'entité.</summary>
        public object Tag { get; set; }

        /// <summary>Type de l'objet de propriété 'Tag' sous sa forme de chaine de caractères
        /// (équivalent à 'Tag.GetType().FullName').</summary>
        /// <value>Type de l'objet de propriété 'Tag' sous sa forme de chaine de caractères, 
        /// ou 'string.Empty' si <see cref="Tag"/> vaut 'null'.</value>
        public string TagType { get { return (Tag != null) ? Tag.GetType().FullName : string.Empty; } }

        #endregion

        protected IServiceProvider Services
        {
            get
            {
                var svcs = LegacyAppContext.Services;

                // This throws when the legacy application context has no service provider yet,
                // naming the concrete type that asked for it.
                DIMissingInitialisationException.ThrowIfNull(svcs, this.GetType().Name);

                return svcs;
            }
        }
    } // BaseEntity
}
