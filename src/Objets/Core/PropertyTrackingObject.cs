using System;
using System.ComponentModel;
using System.Reflection;
using GallaTor.Diagnostics;

namespace GallaTor.Objets.Core
{
    /// <summary>
    /// Classe implémentant les deux événements de modification de propriété de .NET INotifyPropertyChanging et INotifyPropertyChanged
    /// </summary>
    public abstract class PropertyTrackingObject : INotifyPropertyChanging, INotifyPropertyChanged
    {
        #region Constructeur
        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        protected PropertyTrackingObject() : base()
        {
            // Events are on by default; setting this to false suppresses both changing and changed
            // notifications and their hooks.
            RaisePropertyChangeEvents = true;
        }
        #endregion
        
        #region Public members
        /// <summary>
        /// Flag permettant de supprimer l'évènement de changement de propriété (pour éviter des pertes de performance dans certaines situations)
        /// </summary>
        [Browsable(false)]
        public virtual bool RaisePropertyChangeEvents
        {
            get;
            set;
        }
        #endregion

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
            // Validation runs before the suppression check, so an empty name throws even while
            // events are off.
            if (String.IsNullOrEmpty(propName))
                throw new ArgumentException(CB_Objets_Core.PropertyTrackingObject_PropNameUndefinied);

            if (RaisePropertyChangeEvents)
            {
                // The hooks bracket the event, and are skipped along with it when notifications
                // are suppressed.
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
            if (RaisePropertyChangeEvents)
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
        /// Extension points called around each event, one name at a time; empty by default.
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
        #endregion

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
        #endregion
    }
}
