using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security;
using GallaTor.Diagnostics;
using GallaTor.FastSerializer;

namespace GallaTor.Objets.Core
{
    /// <summary>
    /// Classe sérialisable implémentant les deux événements de modification de propriété de .NET INotifyPropertyChanging et INotifyPropertyChanged
    /// </summary>
    [Serializable()]
    public abstract class SerializablePropertyTrackingObject : SerializableObject, INotifyPropertyChanging, INotifyPropertyChanged
    {
        #region Membres

        /// <summary>
        /// Not serialised; both constructors set it back to true, so a copy or deserialised object
        /// always raises events.
        /// </summary>
        [NonSerialized]
        private bool _raisePropertyChangeEvents;
        #endregion

        #region Constructeur
        protected SerializablePropertyTrackingObject() : base()
        {
            _raisePropertyChangeEvents = true;
        }
        #endregion

        #region Constructeurs (serialization)
        [Obsolete(DiagnosticId = "SYSLIB0051")]
        protected SerializablePropertyTrackingObject(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The deserialisation constructor sets it back to true, since the value before
            // serialisation is not kept.
            _raisePropertyChangeEvents = true;
        }

#pragma warning disable CS0672
        [Obsolete(DiagnosticId = "SYSLIB0051")]
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
#pragma warning restore CS0672

        /// <summary>
        /// This level adds no data of its own, so it writes nothing to the stream.
        /// </summary>
        protected override void InternalSerializeOwnedData(SerializationWriter writer, object context)
        {
            base.InternalSerializeOwnedData(writer, context);
        }

        /// <summary>
        /// Must stay symmetric with the write: no extra reads here.
        /// </summary>
        protected override void InternalDeserializeOwnedData(SerializationReader reader, object context)
        {
            base.InternalDeserializeOwnedData(reader, context);
        }
        #endregion

        #region Public members
        /// <summary>
        /// Flag permettant de supprimer l'évènement de changement de propriété (pour éviter des pertes de performance dans certaines situations)
        /// </summary>
        [Browsable(false)]
        public virtual bool RaisePropertyChangeEvents
        {
            get
            {
                return _raisePropertyChangeEvents;
            }
            set
            {
                // Plain backing field, so this value is lost on serialisation or copy.
                _raisePropertyChangeEvents = value;
            }
        }
        #endregion // Public members

        #region Evènements
        /// <summary>
        /// Evènement de changement de propriété en cours
        /// </summary>
        public event PropertyChangingEventHandler? PropertyChanging;
        #endregion

        #region Méthodes event private
        /// <summary>
        /// Manager de changement de propriété en cours (pour une "unique" propriété)
        /// </summary>
        /// <param name="propName">Nom de la propriété en cours de modification</param>
        private void Local_OnPropertyChanging(string propName)
        {
            if (String.IsNullOrEmpty(propName))
                throw new ArgumentException(CB_Objets_Core.PropertyTrackingObject_PropNameUndefinied);

            // Events are suppressed after validation, so an empty name throws even when
            // notifications are off.
            if (_raisePropertyChangeEvents)
            {
                BeforePropertyChanging(propName);

                PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propName));

                AfterPropertyChanging(propName);
            }
        }
        #endregion

        #region Méthodes event protected
        /// <summary>
        /// Méthode permettant aux dérivés de manager le changement de valeur de propriété (pour un groupe de propriétés)
        /// </summary>
        /// <param name="propName">Groupe (tableau) de propriétés en cours de modification</param>
        protected void OnPropertyChanging(params string[] propName)
        {
            if (propName == null)
            {
                throw new ArgumentNullException(nameof(propName));
            }

            // Names are raised one at a time in array order; an empty entry throws part-way, after
            // the earlier names were already raised.
            foreach (string s in propName)
            {
                Local_OnPropertyChanging(s);
            }
        }
        #endregion

        #region Evènements
        /// <summary>
        /// Evènement de changement de propriété passé
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;
        #endregion

        #region Méthodes private
        /// <summary>
        /// Manager de changement de propriété passé (pour une "unique" propriété)
        /// </summary>
        /// <param name="propName">Nom de la propriété en cours de modification</param>
        private void Local_OnPropertyChanged(string propName)
        {
            if (String.IsNullOrEmpty(propName))
                throw new ArgumentException(CB_Objets_Core.PropertyTrackingObject_PropNameUndefinied);

            // Checked for each name, so a handler that changes the flag affects the names that
            // follow.
            if (_raisePropertyChangeEvents)
            {
                BeforePropertyChanged(propName);

                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));

                AfterPropertyChanged(propName);
            }
        }
        #endregion

        #region Méthodes protected
        /// <summary>
        /// Méthode permettant aux dérivés de manager le changement de valeur de propriété (pour un groupe de propriétés)
        /// </summary>
        /// <param name="propName">Groupe (tableau) de propriétés en cours de modification</param>
        protected void OnPropertyChanged(params string[] propName)
        {
            if (propName == null)
            {
                throw new ArgumentNullException(nameof(propName));
            }

            // Each name gets its own event, in array order; an empty array raises nothing.
            foreach (string s in propName)
            {
                Local_OnPropertyChanged(s);
            }
        }
        #endregion

        #region Points d'extensions
        /// <summary>
        /// Extension points called around each event for a single name; they are skipped when
        /// notifications are suppressed.
        /// </summary>
        protected virtual void BeforePropertyChanging(string propName)
        {
        }

        protected virtual void AfterPropertyChanging(string propName)
        {
        }

        protected virtual void BeforePropertyChanged(string propName)
        {
        }

        protected virtual void AfterPropertyChanged(string propName)
        {
        }
        #endregion // Extensibility Method Definitions

        #region Membres debugage
        /// <summary>
        /// Méthode privée vérifiant l'intégrité des noms de propriétés fournis.
        /// </summary>
        /// <param name="propName">Nom de la propriété à vérifier</param>
        [System.Diagnostics.Conditional("DEBUG")] // /define:DEBUG
        private void VerifyProperty(string propName)
        {
            // Compiled only in DEBUG builds, so calls to it vanish in release builds.
            Type type = GetType();
            PropertyInfo? info;
            try
            {
                info = type.GetProperty(propName);
            }
            catch (AmbiguousMatchException)
            {
                // A name that matches more than one property is not checked.
                return;
            }
            if (info == null)
            {
            }
        }
        #endregion // Private Methods
    }
}
