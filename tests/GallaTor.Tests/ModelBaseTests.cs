/*
 * Tests ModelBase through PersonneModel, which wraps a copy of a Personne and exposes Nom with
 * validation attributes. Setting a property raises Changing and then Changed, and the base class
 * updates DataState, UpdateAction, the edit session and the validation errors from those
 * notifications. Whether the model is persisted decides the starting state: Unchanged/Ignore, or
 * Detached with Add once modified. The tests walk through modification, deletion, undo, edit
 * sessions and validation messages.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using GallaTor.Model;
using Xunit;

namespace GallaTor.Tests;

public class ModelBaseTests
{
    private sealed class Personne : PocoBase
    {
        public string Nom { get; set; }
        public int Age { get; set; }
    }

    // La validation lit les attributs des propriétés du modèle (ValidationContext sur le modèle).
    private sealed class PersonneModel : ModelBase<Personne>
    {
        /// <summary>
        /// persiste chooses between the persisted life cycle and the detached one.
        /// </summary>
        public PersonneModel(Personne p, bool persiste) : base(p, persiste) { }

        public bool RefuserSuppression { get; set; }

        /// <summary>
        /// Required is checked first; when it fails, the length and pattern checks are not
        /// reported.
        /// </summary>
        [Required(ErrorMessage = "Le nom est obligatoire")]
        [StringLength(5, ErrorMessage = "5 caractères au plus")]
        [RegularExpression("^[A-Z]*$", ErrorMessage = "Majuscules seulement")]
        public string Nom
        {
            get => InnerData!.Nom;
            // Changing comes before the write and Changed after it; the tests show that the state,
            // edit session and validation update only through these two calls.
            set { RaisePropertyChanging(nameof(Nom)); InnerData!.Nom = value; RaisePropertyChanged(nameof(Nom)); }
        }

        /// <summary>
        /// Setting Cancel makes Delete return false and leaves the state unchanged.
        /// </summary>
        protected override void OnDeletion(CancelEventArgs e) => e.Cancel = RefuserSuppression;
    }

    private static Personne Dupont() => new() { Nom = "DUPONT", Age = 40 };

    [Fact]
    public void ModelePersiste_EtatEtActionSuiventModificationSuppressionEtAnnulation()
    {
        var source = Dupont();
        var modele = new PersonneModel(source, persiste: true);
        Assert.Equal((ModelDataStates.Unchanged, DBUpdateActions.Ignore), (modele.DataState, modele.UpdateAction));

        modele.Nom = "DURAND";
        Assert.Equal((ModelDataStates.Modified, DBUpdateActions.Modify), (modele.DataState, modele.UpdateAction));
        // Des drapeaux distincts : Modified ne contient ni Unchanged ni Detached, Modify ni Ignore ni Add.
        Assert.False(modele.DataState.HasFlag(ModelDataStates.Unchanged) || modele.DataState.HasFlag(ModelDataStates.Detached));
        Assert.False(modele.UpdateAction.HasFlag(DBUpdateActions.Ignore) || modele.UpdateAction.HasFlag(DBUpdateActions.Add));
        Assert.Equal("DUPONT", source.Nom);   // le modèle travaille sur une copie
        Assert.Equal("DURAND", modele.ExtractCurrentData().Nom);

        Assert.True(modele.Delete());
        Assert.Equal((ModelDataStates.Deleted, DBUpdateActions.Delete), (modele.DataState, modele.UpdateAction));
        // Deleting an already deleted model still reports success.
        Assert.True(modele.Delete());

        // Undo restores the wrapped copy's original values and the Unchanged state.
        modele.UndoChanges();
        Assert.Equal((ModelDataStates.Unchanged, "DUPONT"), (modele.DataState, modele.Nom));

        modele.RefuserSuppression = true;
        Assert.False(modele.Delete());
        Assert.Equal(ModelDataStates.Unchanged, modele.DataState);
    }

    [Fact]
    public void ModeleNonPersiste_ResteDetacheEtNeSeSupprimePas()
    {
        var modele = new PersonneModel(Dupont(), persiste: false);
        var noms = new List<string>();
        modele.PropertyChanged += (s, e) => noms.Add(e.PropertyName);

        modele.Nom = "DURAND";
        // A model that was never persisted stays Detached when edited, with Add as its action, and
        // Delete refuses it.
        Assert.Equal((ModelDataStates.Detached, DBUpdateActions.Add), (modele.DataState, modele.UpdateAction));
        Assert.False(modele.Delete());
        Assert.Equal(ModelDataStates.Detached, modele.DataState);

        modele.UndoChanges();   // retour à la copie initiale
        Assert.Equal("DUPONT", modele.Nom);
        // A null property name is the INotifyPropertyChanged convention for "all properties".
        Assert.Null(noms.Last());   // UndoChanges signale toutes les propriétés
        Assert.Throws<ArgumentNullException>(() => new PersonneModel(null, false));
    }

    [Fact]
    public void Edition_CancelEditRestaureEndEditGardeAutoEditOuvreLaSession()
    {
        var modele = new PersonneModel(Dupont(), persiste: true);

        modele.BeginEdit();
        modele.Nom = "MARTIN";
        Assert.True(modele.IsEditMode && modele.IsEdited);
        modele.CancelEdit();
        Assert.Equal("DUPONT", modele.Nom);
        Assert.False(modele.IsEditMode || modele.IsEdited);

        modele.BeginEdit();
        modele.Nom = "PETIT";
        modele.EndEdit();
        modele.CancelEdit();   // hors session : sans effet
        Assert.Equal(("PETIT", false), (modele.Nom, modele.IsEditMode));

        modele.BeginEdit();
        modele.CancelEdit();   // rien de modifié : la session se ferme
        Assert.False(modele.IsEditMode);

        modele.AutoEdit = true;
        // With AutoEdit, the first set opens a session holding the values from before, so
        // CancelEdit returns to PETIT and AutoEdit stays on.
        modele.Nom = "LEROY";  // ouvre la session avec les valeurs d'avant
        Assert.True(modele.IsEditMode && modele.IsEdited);
        modele.CancelEdit();
        Assert.Equal(("PETIT", true), (modele.Nom, modele.AutoEdit));
    }

    [Theory]
    [InlineData("", "[Nom]:Le nom est obligatoire")]   // Required seul, les autres ne sont pas évalués
    [InlineData("ABC", "")]
    [InlineData("abcdefg", "[Nom]:5 caractères au plus\nMajuscules seulement")]
    public void Validation_MessagesPrefixesParLeNomDeLaPropriete(string nom, string attendu)
    {
        var modele = new PersonneModel(Dupont(), persiste: true);
        // The indexer is null until the property has been validated once.
        Assert.Null(modele["Nom"]);   // jamais validée

        modele.Nom = nom;

        Assert.Equal(attendu.Replace("\n", Environment.NewLine), modele["Nom"]);
    }

    [Fact]
    public void Error_RegroupeErreursGlobalesEtErreursDeValidation()
    {
        var modele = new PersonneModel(Dupont(), persiste: true);
        var noms = new List<string>();
        modele.PropertyChanged += (s, e) => noms.Add(e.PropertyName);
        Assert.False(modele.HasValidationErrors);   // rien de validé

        // Global errors alone are enough to make HasValidationErrors true.
        modele.ReplaceGlobalValidationErrors(new Collection<string> { "Doublon en base", "Compte bloqué" });
        Assert.True(modele.HasValidationErrors);    // erreurs globales seules
        modele.Nom = "";

        Assert.Contains(nameof(modele.Error), noms);
        // Error starts with a newline, followed by the global errors and then the property errors.
        Assert.StartsWith(Environment.NewLine + "Doublon en base" + Environment.NewLine + "Compte bloqué", modele.Error);
        Assert.Equal(new[] { "Doublon en base", "Compte bloqué", "[Nom]:Le nom est obligatoire" }, Lignes(modele.Error));

        modele.ReplaceGlobalValidationErrors(new Collection<string>());
        modele.Nom = "ABC";
        Assert.Empty(Lignes(modele.Error));
        Assert.False(modele.HasValidationErrors);
        Assert.Throws<ArgumentNullException>(() => modele.ReplaceGlobalValidationErrors(null));
    }

    /// <summary>
    /// Drops empty entries, such as the one left by the leading newline in Error.
    /// </summary>
    private static string[] Lignes(string texte) =>
        texte.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
}
