using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using GallaTor.Core;

namespace GallaTor.Model {
    /// <summary>
    /// Classe de base pour les objets simples de type ModelBase&lt;T&gt; où T est un POCO.
    /// Obsolete: Deprecated!!! T est maintenant une classe.
    /// </summary>
    /// <typeparam name="T">Objet simple de type POCO.</typeparam>
    /// <seealso cref="GallaTor.Core.NotifyPropertyChangingObject" />
    /// <seealso cref="System.ComponentModel.IEditableObject" />
    /// <seealso cref="System.ComponentModel.IDataErrorInfo" />
    [Obsolete("Cette classe est obsolète et elle va être retirée dans une prochaine version")]
    public abstract class ModelBase<T> : NotifyPropertyChangingObject, IEditableObject, IDataErrorInfo where T : PocoBase {
        /// <summary>
        /// Données initiales des propriétés du poco.
        /// </summary>
        private T? _initialData;

        /// <summary>
        /// Flag indiquant si la source de données est à effacer.
        /// </summary>
        private bool _deleted;

        /// <summary>
        /// Propriétés en mode d'édition et leurs valeurs.
        /// </summary>
        private Dictionary<PropertyInfo, object?>? _editValueCache;

        /// <summary>
        /// Pour garder les erreurs provenant de la couche service.
        /// </summary>
        private string? _errors;

        /// <summary>
        /// Dictionnaire pour mettre les erreurs de validation
        /// </summary>
        private readonly Dictionary<string, string> _validationErrors = new Dictionary<string, string>();

        /// <summary>
        /// Initialiser une nouvelle instance de la classe <see cref="ModelBase{T}"/>.
        /// </summary>
        protected ModelBase() {
            // Editing starts off, and the service-layer error text starts empty rather than null,
            // so that Error always has a string to start from.
            AutoEdit = false;
            _errors = string.Empty;
            IsEditMode = false;
            IsEdited = false;
        }

        /// <summary>
        /// Initialiser une nouvelle instance de la classe <see cref="ModelBase{T}"/>.
        /// </summary>
        /// <param name="data">Source de données <typeparamref name="T"/>.</param>
        /// <param name="dataPersisted">Flag indiquant si la source de données est dans la dimension de persistance.</param>
        /// <exception cref="System.ArgumentNullException">
        /// </exception>
        protected ModelBase(T data, bool dataPersisted)
            : this() {
            if (data == null) {
                throw new ArgumentNullException(nameof(data));
            }

            // EntityId is always Guid.Empty here and is never assigned anywhere else in this
            // class.
            _deleted = false;
            AutoEdit = false;
            EntityId = Guid.Empty;
            // A persisted source gives a snapshot to compare against, which makes DataState
            // Unchanged or Modified. A non-persisted source leaves the object Detached, so
            // UpdateAction is Add.
            if (dataPersisted) {
                InitPersistedData(data);
            } else {
                InitNonPersistedData(data);
            }
        }

        /// <summary>
        /// Get value of property EntityId.
        /// </summary>
        /// <value>La valeur de la propriété <see cref="System.Guid"/> EntityId.</value>
        public Guid EntityId { get; private set; }

        /// <summary>
        /// On raises the <see cref="INotifyPropertyChanging.PropertyChanging"/> event.
        /// </summary>
        /// <param name="e">The <see cref="PropertyChangingEventArgs" /> instance containing the event data.</param>
        protected override void OnPropertyChanging(PropertyChangingEventArgs e) {
            // The base notification is raised first, then a possible automatic BeginEdit, so the
            // edit cache captures the values before the change is applied.
            base.OnPropertyChanging(e);
            Editable_PropertyChanging(e);
        }

        /// <summary>
        /// On raises the <see cref="INotifyPropertyChanged.PropertyChanged" /> event.
        /// </summary>
        /// <param name="e">The <see cref="PropertyChangedEventArgs" /> instance containing the event data.</param>
        /// <exception cref="System.ArgumentNullException">e</exception>
        protected override void OnPropertyChanged(PropertyChangedEventArgs? e) {
            if (e == null) {
                throw new ArgumentNullException(nameof(e));
            }

            // Validation runs after the change notification so that it reads the new value; the
            // edit flag is set last.
            base.OnPropertyChanged(e);
            ValidateProperty(e);
            Editable_PropertyChanged(e);
        }

        /// <summary>
        /// Get Innner data.
        /// </summary>
        /// <value>Dernier état de l'objet de données représenté par le modèle.</value>
        protected T? InnerData { get; private set; }

        /// <summary>
        /// Gets a copy of the current value of the InnerData.
        /// </summary>
        /// <returns>Copie de la valeur courante du <see cref="InnerData"/>.</returns>
        public T ExtractCurrentData() => (T)InnerData!.Clone();

        /// <summary>
        /// Survient pendant le chargement d'un jeu de données.
        /// </summary>
        /// <param name="e">Argument de l'événement de chargement.</param>
        protected virtual void OnDataLoading(EventArgs e) {
        }

        /// <summary>
        /// Survient après le chargement d'un jeu de données.
        /// </summary>
        /// <param name="e">Argument de l'événement de chargement.</param>
        protected virtual void OnDataLoaded(EventArgs e) {
        }

        /// <summary>
        /// Initialize le modèle à partir d'un jeu de données non persistées.
        /// </summary>
        /// <param name="data">Jeu de données contenant des information de l'objet.</param>
        /// <exception cref="System.ArgumentNullException">data</exception>
        protected void InitNonPersistedData(T? data) {
            if (data == null) {
                throw new ArgumentNullException(nameof(data));
            }

            OnDataLoading(EventArgs.Empty);
            // Both the current data and the initial copy are separate clones, so edits to
            // InnerData never alter the caller's object or the undo copy. PersistedData is
            // cleared, which makes the state Detached.
            InnerData = data.Clone() as T;
            PersistedData = null;
            RaisePropertyChanging(nameof(DataState));
            RaisePropertyChanging(nameof(UpdateAction));
            _initialData = data.Clone() as T;
            RaisePropertyChanged(nameof(DataState));
            RaisePropertyChanged(nameof(UpdateAction));
            OnDataLoaded(EventArgs.Empty);
        }

        /// <summary>
        /// Get PersistedData.
        /// </summary>
        /// <value>La source de données persistées du modèle.</value>
        protected T? PersistedData { get; private set; }

        /// <summary>
        /// Initialize le modèle à partir d'un jeu de données persistées.
        /// </summary>
        /// <param name="data">Jeu de données contenant des information de l'objet.</param>
        /// <exception cref="System.ArgumentNullException">data</exception>
        protected void InitPersistedData(T? data) {
            if (data == null) {
                throw new ArgumentNullException(nameof(data));
            }

            OnDataLoading(EventArgs.Empty);
            // Both the current data and the persisted copy are separate clones, so DataState can
            // detect edits by comparing them. The initial copy is cleared because UndoChanges
            // restores from the persisted copy instead.
            InnerData = data.Clone() as T;
            _initialData = null;
            RaisePropertyChanging(nameof(DataState));
            RaisePropertyChanging(nameof(UpdateAction));
            PersistedData = data.Clone() as T;
            RaisePropertyChanged(nameof(DataState));
            RaisePropertyChanged(nameof(UpdateAction));
            OnDataLoaded(EventArgs.Empty);
        }

        /// <summary>
        /// Détermine si l'objet de données représenté par le modèle provient de la persistance.
        /// </summary>
        /// <value><c>true</c> if this instance is data persisted; otherwise, <c>false</c>.</value>
        protected bool IsDataPersited => PersistedData != null;

        /// <summary>
        /// Get value of DataState.
        /// </summary>
        /// <value>État de la source de données.</value>
        public ModelDataStates DataState {
            get {
                // The checks are ordered: not persisted wins over deleted, and deleted wins over a
                // value comparison. A deleted object therefore reports Deleted even if its values
                // also differ.
                if (!IsDataPersited) {
                    return ModelDataStates.Detached;
                }

                if (_deleted == true) {
                    return ModelDataStates.Deleted;
                }

                return !ObjectComparer.ValueEquals(InnerData, PersistedData) ? ModelDataStates.Modified : ModelDataStates.Unchanged;
            }
        }

        /// <summary>
        /// Get valeur UpdateAction.
        /// </summary>
        /// <value>Action de mise à jours pour le modèle suivant <see cref="DataState"/>.</value>
        /// <exception cref="System.InvalidOperationException"></exception>
        public DBUpdateActions UpdateAction {
            get {
                switch (this.DataState) {
                    case ModelDataStates.Unchanged:
                        return DBUpdateActions.Ignore;
                    case ModelDataStates.Detached:
                        return DBUpdateActions.Add;
                    case ModelDataStates.Modified:
                        return DBUpdateActions.Modify;
                    case ModelDataStates.Deleted:
                        return DBUpdateActions.Delete;
                    case ModelDataStates.None:
                        // Neither None nor any unknown state has a database action, so both throw
                        // rather than choosing one.
                        throw new InvalidOperationException();
                    default:
                        throw new InvalidOperationException();
                }
            }
        }

        /// <summary>
        /// Surcouche avant la suppression des objets.
        /// </summary>
        /// <param name="e">Argument de l'event <see cref="System.ComponentModel.CancelEventArgs"/>.</param>
        protected virtual void OnDeletion(CancelEventArgs e) {
        }

        /// <summary>
        /// Surcouche après la suppression des objets.
        /// </summary>
        /// <param name="e">Argument de l'event <see cref="System.EventArgs"/>.</param>
        protected virtual void OnDeleted(EventArgs e) {
        }

        /// <summary>
        /// Supprimer les données logique du modèle.
        /// </summary>
        /// <remarks>
        ///Efface le dictionnaire des différences du modèle.
        /// Pour revenir à l'état antérieur, effectuer un appel à UndoChanges() avant de sauvegarder
        /// les changements. Un objet non persisté va être ignoré.
        /// </remarks>
        public bool Delete() {
            // Calling Delete again returns true with no events. An object that was never persisted
            // cannot be deleted and returns false, as does a deletion cancelled by OnDeletion.
            if (_deleted == true) {
                return true;
            }

            if (!IsDataPersited) {
                return false;
            }

            var e = new CancelEventArgs();
            OnDeletion(e);
            if (e.Cancel) {
                return false;
            }
            RaisePropertyChanging(nameof(DataState));
            RaisePropertyChanging(nameof(UpdateAction));
            _deleted = true;
            RaisePropertyChanged(nameof(DataState));
            RaisePropertyChanged(nameof(UpdateAction));
            OnDeleted(EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// Surcouche avant l'annulation des modifications du modèle.
        /// </summary>
        /// <param name="e">Argument de l'event <see cref="System.ComponentModel.CancelEventArgs"/>.</param>
        protected virtual void OnUndoingChanges(CancelEventArgs e) {
        }

        /// <summary>
        /// Surcouche après l'annulation des modifications du modèle.
        /// </summary>
        /// <param name="e">Argument de l'event <see cref="System.EventArgs"/>.</param>
        protected virtual void OnUndoneChanges(EventArgs e) {
        }

        /// <summary>
        /// Annuler les changements locaux.
        /// </summary>
        /// <remarks>
        /// Efface le dictionnaire des différences du modèle.
        /// Revenir à l'état antérieur du contenu des champs. Ignorer si le jeu de données n'est pas persisté.
        /// </remarks>
        public void UndoChanges() {
            var e = new CancelEventArgs();
            OnUndoingChanges(e);
            if (e.Cancel) {
                return;
            }
            // Notifications are raised with no property name, because every property may change
            // when the data is swapped. The restore is a fresh clone so the snapshot stays
            // untouched; a non-persisted object restores from its initial copy.
            RaisePropertyChanging();
            this.InnerData = this.IsDataPersited ? (T)this.PersistedData!.Clone() : (T)this._initialData!.Clone();
            RaisePropertyChanged();
            // The deleted flag is cleared after the data is restored, so undoing also reverses
            // Delete.
            this._deleted = false;
            OnUndoneChanges(EventArgs.Empty);
        }

        /// <summary>
        /// Get une valeur qui indique que le model a été initialisé pour la modification.
        /// </summary>
        /// <value><c>true</c> if this instance is edit mode; otherwise, <c>false</c>.</value>
        public bool IsEditMode { get; private set; }

        /// <summary>
        /// Get une valeur qui indique que le model a des attributs modifiés.
        /// </summary>
        /// <value><c>true</c> if this instance is edited; otherwise, <c>false</c>.</value>
        public bool IsEdited { get; private set; }

        /// <summary>
        /// Get une valeur qui indique que la modification des propriétés se fera avec les valeurs initiales des attributs du model.
        /// </summary>
        /// <value><c>true</c> if [automatic edit]; otherwise, <c>false</c>.</value>
        public bool AutoEdit {
            get; set;
        }

        /// <summary>
        /// Gère l'évènement quand une propriété s'est changée.
        /// </summary>
        /// <param name="e">Arguments de l'évènement des propriétés modifiées.</param>
        private void Editable_PropertyChanged(PropertyChangedEventArgs e) {
            if (IsEditMode) {
                IsEdited = true;
            }
        }

        /// <summary>
        /// Gère l'évènemnet quand la propriété est en train de changer.
        /// </summary>
        /// <param name="e">Arguments de l'évènement des propriétés en changements.</param>
        private void Editable_PropertyChanging(PropertyChangingEventArgs e) {
            // With AutoEdit on, the first property change opens an edit session automatically, and
            // the values before the change are cached.
            if (AutoEdit & !IsEditMode) {
                BeginEdit();
            }
        }

        /// <summary>
        /// Définit les propriétés du modèle sont en mode édition.
        /// </summary>
        public void BeginEdit() {
            if (IsEditMode) {
                return;
            }

            IsEditMode = true;
            var properties = GetClassProperties();
            // Caches the value of every public read/write property so CancelEdit can restore them.
            // A second BeginEdit keeps the first snapshot.
            _editValueCache = properties.ToDictionary<PropertyInfo, PropertyInfo, object?>(pr => pr, p => p.GetValue(this, null));
        }

        /// <summary>
        /// Annule les modifications.
        /// </summary>
        public void CancelEdit() {
            // Values are restored only if something changed during the session; otherwise
            // cancelling just ends the session like EndEdit.
            if (IsEditMode & IsEdited == true) {
                var properties = GetClassProperties();
                foreach (var item in properties) {
                    // Each restore goes through the property setter, so it raises change
                    // notifications and validation. Because IsEditMode is still true at that
                    // moment, IsEdited is set back to true before it is reset just below.
                    item.SetValue(this, _editValueCache![item], null);
                }

                _editValueCache = null;
                IsEdited = false;
                IsEditMode = false;

            } else {
                EndEdit();
            }
        }

        /// <summary>
        /// Fin de la modification.
        /// </summary>
        public void EndEdit() {
            if (IsEditMode == false) {
                return;
            }

            _editValueCache = null;
            IsEdited = false;
            IsEditMode = false;
        }

        /// <summary>
        /// Cache des information des propriétés pour accélérer l'accès à l'information pour chaque utilisation.
        /// </summary>
        private readonly static ConcurrentDictionary<Type, IEnumerable<PropertyInfo>> _propertiesCache = new ConcurrentDictionary<Type, IEnumerable<PropertyInfo>>();

        /// <summary>
        /// Used lock for read and write from <see cref="_propertiesCache"/>.
        /// </summary>
        private static readonly object _lock = new();

        /// <summary>
        /// Gets instances of <see cref="PropertyInfo" /> in current instance.
        /// </summary>
        /// <returns>
        /// An <see cref="System.Collections.Generic.IEnumerable{T}" /> of <see cref="PropertyInfo" />.
        /// </returns>
        private IEnumerable<PropertyInfo> GetClassProperties() {
            // This is double-checked caching keyed by runtime type. The first lookup happens
            // outside the lock, which the concurrent dictionary allows, and the stored value is a
            // lazy query that runs again on each enumeration.
            if (!_propertiesCache.TryGetValue(this.GetType(), out IEnumerable<PropertyInfo>? result)) {
                lock (_lock) {
                    if (!_propertiesCache.TryGetValue(this.GetType(), out result)) {
                        result = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(p => p.CanRead & p.CanWrite);
                        _propertiesCache.TryAdd(this.GetType(), result);
                    }
                }
            }
            return result;
        }

        #region IDataErrorInfo Membres
        /// <summary>
        /// Remets les erreurs dans la collection.
        /// </summary>
        /// <param name="listeErreurs">collection validée.</param>
        public void ReplaceGlobalValidationErrors(Collection<string?> listeErreurs) {
            if (listeErreurs == null) {
                throw new ArgumentNullException(nameof(listeErreurs));
            }

            // Each error is prefixed with a new line, so a non-empty list produces text that
            // starts with a line break. An empty list clears the errors to an empty string.
            _errors = listeErreurs.Aggregate(string.Empty, (agg, err) => agg + Environment.NewLine + err);
            RaisePropertyChanged(nameof(Error));
        }

        /// <summary>
        /// Gets une error message indiquant la raison de l'échec de l'objet.
        /// </summary>
        /// <value>Erreur formatée.</value>
        public string Error => this._validationErrors.Values.Aggregate(this._errors, (agg, err) => agg + Environment.NewLine + err);

        /// <summary>
        /// Obtient l'error message de la propriété du nom donné en argument.
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public string? this[string columnName] {
            get {
                string? errorMessage;

                // Returns null for a column that has never been validated, and an empty string for
                // one that passed.
                this._validationErrors.TryGetValue(columnName, out errorMessage);
                return errorMessage;
            }
        }

        /// <summary>
        /// Validates the property.
        /// </summary>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void ValidateProperty(PropertyChangedEventArgs e) {
            string? propName = e.PropertyName;

            // Skips notifications without a property name, and HasValidationErrors itself, so that
            // raising it below does not trigger validation again.
            if (string.IsNullOrEmpty(propName) | (propName ?? "") == nameof(HasValidationErrors)) {
                return;
            }

            var context = new ValidationContext(this, null, null) {
                DisplayName = propName,
                MemberName = propName
            };

            ICollection<ValidationResult> validationResults = new List<ValidationResult>();

            Type type = this.GetType();

            PropertyInfo? pi = type.GetProperty(propName);

            // Names that do not match a public property are ignored instead of failing.
            if (pi == null) {
                return;
            }

            object? value = pi.GetValue(this, null);

            Validator.TryValidateProperty(value, context, validationResults);

            string errorMessage = string.Empty;
            var finalErrorMessage = new StringBuilder();
            finalErrorMessage.Append(errorMessage);

            // Messages are joined with new lines, then prefixed with the property name. For
            // example, two failures on Name give "[Name]:msg1" followed by msg2 on a new line.
            foreach (ValidationResult validationResult in validationResults) {
                if (string.IsNullOrEmpty(errorMessage)) {
                    errorMessage = validationResult.ErrorMessage;
                    finalErrorMessage.Append(errorMessage);
                } else {
                    finalErrorMessage.Append(Environment.NewLine + validationResult.ErrorMessage);
                }
            }

            errorMessage = finalErrorMessage.ToString();

            if (!string.IsNullOrEmpty(errorMessage)) {
                errorMessage = string.Format(CultureInfo.InvariantCulture, "[{0}]:{1}", propName, errorMessage);
            }

            // An empty string is stored for a valid property, so the entry exists but counts as no
            // error.
            _validationErrors[propName] = errorMessage;
            RaisePropertyChanged(nameof(HasValidationErrors));
        }

        /// <summary>
        /// Gets a value indicating whether this instance has validation errors.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has validation errors; otherwise, <c>false</c>.
        /// </value>
        public bool HasValidationErrors => !string.IsNullOrWhiteSpace(Error) | _validationErrors.Values.Any(err => !string.IsNullOrEmpty(err));
        #endregion        
    }
}
