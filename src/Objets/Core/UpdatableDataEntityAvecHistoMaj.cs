using System;
using System.Data;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security;
using GallaTor.Domain.Authorization.Entities;
using GallaTor.Extensions;
using GallaTor.FastSerializer;
using GallaTor.Hosting;

namespace GallaTor.Objets.Core {
    /// <summary>
    /// Classe de base des objets mis à jour avec ajout des champs d'historique de MAJ.
    /// </summary>
    /// <seealso cref="GallaTor.Objets.Core.UpdatableDataEntity" />
    [Serializable]
    public abstract class UpdatableDataEntityAvecHistoMaj : UpdatableDataEntity
    {
        /// <summary>
        /// Date de création d'un objet mis à jour avec ajout des champs d'historique de MAJ.
        /// </summary>
        private DateTime _dateCreation;

        /// <summary>
        /// Date de mise à jour d'un objet mis à jour avec ajout des champs d'historique de MAJ.
        /// </summary>
        private DateTime _dateMaj;

        /// <summary>
        /// Code de suppression d'un objet mis à jour avec ajout des champs d'historique de MAJ.
        /// </summary>
        private string _codeSuppression;

        /// <summary>
        /// Utilisateur responsable de la dernière MAJ d'un objet mis à jour avec ajout des champs d'historique de MAJ.
        /// </summary>
        private string? _utilisateur;

        /// <summary>
        /// Utilisateur courant.
        /// </summary>
        protected abstract IUser CurrentUser { get; }

        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="UpdatableDataEntityAvecHistoMaj"/>
        /// </summary>
        /// <param name="info">Information servant à la désérialisation.</param>
        /// <param name="context">Context d'exécution du flux de sérialisation.</param>
        protected UpdatableDataEntityAvecHistoMaj(SerializationInfo info, StreamingContext context)
            : base(info, context) { }

        /// <summary>
        /// Sauvegarde les informations du flux de sérialisation pour cet objet.
        /// </summary>
        /// <param name="info">Information de sérialisation.</param>
        /// <param name="context">Context d'exécution du flux de sérialisation.</param>
        /// <exception cref="System.ArgumentNullException">info</exception>
        [Obsolete(DiagnosticId = "SYSLIB0051")]
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo? info, StreamingContext context) => base.GetObjectData(info, context);

        /// <summary>
        /// Sérialisation des données de l'objet appartenant à cet objet.
        /// </summary>
        /// <param name="writer">écrivain.</param>
        /// <param name="context">contexte.</param>
        /// <exception cref="System.ArgumentNullException">writer</exception>
        protected override void InternalSerializeOwnedData(SerializationWriter? writer, object? context) {
            // Rejects a null writer up front, so the base class and the four field writes never
            // run against a null stream.
            if (writer == null) {
                throw new ArgumentNullException(nameof(writer));
            }

            // The base fields are written first and the history fields after, in the order
            // creation date, update date, deletion code, user. InternalDeserializeOwnedData must
            // read them back in exactly this order, or every later value is shifted.
            base.InternalSerializeOwnedData(writer, context);

            // Note: Compatible base de donnée.
            writer.WriteOptimized(_dateCreation);
            writer.WriteOptimized(_dateMaj);
            writer.WriteOptimized(_codeSuppression);
            writer.WriteOptimized(_utilisateur);
        }

        /// <summary>
        /// Désérialisation des données de l'objet appartenant à cet objet.
        /// </summary>
        /// <param name="reader">Lecteur.</param>
        /// <param name="context">Contexte.</param>
        /// <exception cref="System.ArgumentNullException">reader</exception>
        protected override void InternalDeserializeOwnedData(SerializationReader? reader, object? context) {
            if (reader == null) {
                throw new ArgumentNullException(nameof(reader));
            }

            base.InternalDeserializeOwnedData(reader, context);
            // This mirrors InternalSerializeOwnedData: the base data comes first, then the two
            // dates and the two strings in the same order they were written.
            _dateCreation = reader.ReadOptimizedDateTime();
            _dateMaj = reader.ReadOptimizedDateTime();
            // The deletion code is always written from a non-null field, so it is treated as
            // non-null when read back.
            _codeSuppression = reader.ReadOptimizedString()!;
            _utilisateur = reader.ReadOptimizedString();
        }

        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="UpdatableDataEntityAvecHistoMaj"/>
        /// </summary>
        protected UpdatableDataEntityAvecHistoMaj() {
            // A new object starts as created and updated now (local time), with deletion code "0"
            // and the current user.
            _dateCreation = DateTime.Now;
            _dateMaj = DateTime.Now;
            _codeSuppression = "0";
            // CurrentUser is abstract and is read here during base construction, before the
            // derived constructor body runs. An override must therefore not depend on fields that
            // the derived constructor sets.
            string? user = CurrentUser.Nom;
            // The user name is cut to 10 characters and upper-cased invariantly so it fits the
            // stored user column and compares the same whatever the culture. For example,
            // "jdupont-admin" becomes "JDUPONT-AD".
            _utilisateur = user.ToTruncated(10).ToUpperInvariant();
        }

        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="UpdatableDataEntityAvecHistoMaj"/>
        /// </summary>
        /// <param name="dRow">Ligne qui sert à initialiser l'objet.</param>
        /// <param name="rowPosition">Position de la ligne.</param>
        protected UpdatableDataEntityAvecHistoMaj(DataRow dRow, int rowPosition) : base(dRow, rowPosition) {
        }

        /// <summary>
        /// Initialise l'objet à partir d'une ligne <see cref="DataRow" /> en paramètre.
        /// </summary>
        /// <param name="dRow">Ligne qui sert à initialiser l'objet.</param>
        /// <param name="rowPosition">Position de la ligne.</param>
        /// <exception cref="System.ArgumentNullException">dRow</exception>
        protected override void FillEntityFromDataRow(DataRow? dRow, int rowPosition) {
            if (dRow == null) {
                throw new ArgumentNullException(nameof(dRow));
            }

            // A null column keeps the field's current value rather than overwriting it. The dates
            // are parsed from their text form with the current culture, so the result depends on
            // the thread's culture settings.
            if (!dRow.IsNull("DCRE")) {
                _dateCreation = dRow["DCRE"].ToString().ToDateTime(CultureInfo.CurrentCulture);
            }

            if (!dRow.IsNull("DMAJ")) {
                _dateMaj = dRow["DMAJ"].ToString().ToDateTime(CultureInfo.CurrentCulture);
            }

            if (!dRow.IsNull("COSU")) {
                _codeSuppression = dRow["COSU"].ToString()!;
            }

            if (!dRow.IsNull("UTILISATEUR")) {
                _utilisateur = dRow["UTILISATEUR"].ToString();
            }
        }

        /// <summary>
        /// Permet de faire une action après la MAJ d'une propriété de l'entité.
        /// </summary>
        /// <param name="propName">Nom de la propriété.</param>
        /// <exception cref="System.ArgumentNullException">propName</exception>
        protected override void AfterPropertyChanged(string? propName) {
            // Any property change re-stamps the user with the current user, truncated and
            // upper-cased the same way as in the constructor. Only the user is updated; the update
            // date is not touched here.
            base.AfterPropertyChanged(propName);
            string? user = CurrentUser.Nom;
            _utilisateur = user.ToTruncated(10).ToUpperInvariant();
        }

        /// <summary>
        /// Get value of property Dcre.
        /// </summary>
        /// <value>Date de création.</value>
        public DateTime Dcre => _dateCreation;

        /// <summary>
        /// Get value of property Dmaj.
        /// </summary>
        /// <value>Date de dernière MAJ.</value>
        public DateTime Dmaj => _dateMaj;

        /// <summary>
        /// Get value of property Cosu.
        /// </summary>
        /// <value>Code de suppression.</value>
        public string Cosu => _codeSuppression;

        /// <summary>
        /// Get value of property Utilisateur.
        /// </summary>
        /// <value>Utilisateur ayant fait la MAJ.</value>
        public string? Utilisateur => _utilisateur;
    }
}
