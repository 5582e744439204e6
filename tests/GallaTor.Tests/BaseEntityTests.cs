/*
 * Tests for the behaviour that BaseEntity shares with every entity: removal of a new entity from
 * its parent list on cancelled edit, the Parent and Selected properties and their events, the
 * identity strings, the Compare helper, exception messages and the service lookup. Commande is the
 * smallest subclass that supplies a business type and identity.
 */
using System.Collections;
using GallaTor.Extensions;
using GallaTor.Hosting;
using GallaTor.Objets.Core;
using Xunit;

namespace GallaTor.Tests;

public class BaseEntityTests
{
    private sealed class Commande : BaseEntity
    {
        public Commande(string nom) { Nom = nom; }
        public string Nom { get; }
        public override string TypeEntiteMetier => "Commande";
        public override string IdentiteEntiteMetier => Nom;
        /// <summary>
        /// Exposes the protected Services property so the last test can trigger its missing-context
        /// error.
        /// </summary>
        public IServiceProvider LireServices() => Services;
    }

    [Fact]
    public void EditionAnnulee_UneEntiteNouvelleQuitteSaListeParente()
    {
        var liste = new List<Commande>();
        var nouveau = new Commande("Dupont");
        var valide = new Commande("Durand");
        liste.Add(nouveau);
        liste.Add(valide);
        // Parent must point at the list that holds the entity, since cancelling the edit of a new
        // entity removes it from that list.
        nouveau.Parent = liste;
        valide.Parent = liste;

        valide.BeginEdit();
        // Completing an edit marks valide as no longer new, so its later CancelEdit leaves it in
        // the list.
        valide.EndEdit();   // l'entité n'est plus nouvelle
        valide.BeginEdit();
        valide.CancelEdit();

        nouveau.BeginEdit();
        // nouveau never completed an edit, so cancelling removes it from liste.
        nouveau.CancelEdit();

        Assert.Equal(new[] { valide }, liste);
        Assert.Same(liste, valide.Parent);

        // Une seconde annulation ne retire plus rien.
        liste.Add(nouveau);
        // A second CancelEdit with no BeginEdit in between leaves the re-added entity in place, so
        // the count stays 2.
        nouveau.CancelEdit();
        Assert.Equal(2, liste.Count);
    }

    [Fact]
    public void Parent_NAccepteQueDesListes()
    {
        var client = new Commande("Dupont");
        var noms = new List<string>();
        client.PropertyChanged += (s, e) => noms.Add(e.PropertyName);

        // Any IList is accepted, even a non-generic ArrayList; a value that is not a list turns
        // Parent into null.
        client.Parent = new ArrayList();
        Assert.NotNull(client.Parent);
        client.Parent = "pas une liste";
        Assert.Null(client.Parent);
        client.Parent = null;

        // Les événements partent même sans changement de valeur.
        Assert.Equal(new[] { "Parent", "Parent", "Parent" }, noms);
    }

    [Fact]
    public void Selected_EvenementsSeulementSurChangementEtDansLOrdre()
    {
        var client = new Commande("Dupont");
        var journal = new List<string>();
        // Each handler records Selected at the moment it runs: Changing still sees True, while
        // Changed and SelectedChanged already see False.
        client.PropertyChanging += (s, e) => journal.Add("Changing:" + e.PropertyName + ":" + client.Selected);
        client.PropertyChanged += (s, e) => journal.Add("Changed:" + e.PropertyName + ":" + client.Selected);
        client.SelectedChanged += (s, e) => journal.Add("SelectedChanged:" + client.Selected);

        Assert.True(client.Selected);   // sélectionnée à la création
        // Assigning the current value raises no event at all.
        client.Selected = true;
        Assert.Empty(journal);

        client.Selected = false;
        Assert.Equal(new[] { "Changing:Selected:True", "Changed:Selected:False", "SelectedChanged:False" }, journal);
    }

    [Fact]
    public void Identite_ObjectIdEntiteMetierEtTag()
    {
        var client = new Commande("Dupont");
        // ObjectId is a fresh Guid string for each instance, so two entities with the same name
        // still differ.
        Assert.True(Guid.TryParse(client.ObjectId, out _));
        Assert.NotEqual(client.ObjectId, new Commande("Dupont").ObjectId);
        Assert.Equal("Commande Dupont", client.EntiteMetier);
        // Format: full type name, a space, then ObjectId in braces.
        Assert.Equal(typeof(Commande).FullName + " {" + client.ObjectId + "}", client.LibelleObjectTypeAndId);

        var id = Guid.NewGuid();
        // ReplaceObjectId returns the same instance, which allows chaining; called on null it
        // returns null instead of throwing.
        Assert.Same(client, client.ReplaceObjectId(id));
        Assert.Equal(id.ToString(), client.ObjectId);
        Assert.Null(BaseEntiyExtensions.ReplaceObjectId(null, id));

        // TagType is empty while Tag is unset and becomes the full type name of the stored value.
        Assert.Equal("", client.TagType);
        client.Tag = 42;
        Assert.Equal("System.Int32", client.TagType);
    }

    [Theory]
    [InlineData(null, null, 0)]
    [InlineData(null, "a", -1)]
    [InlineData("a", null, 1)]
    [InlineData("a", "a", 0)]
    [InlineData("a", "b", 1)]
    public void Compare_NullsPuisEgalite(string x, string y, int attendu)
    {
        // Deux chaînes égales mais distinctes en mémoire passent par Equals.
        object ox = x == null ? null : new string(x.ToCharArray());
        // Nulls come first: null against null gives 0, null against a value gives -1, and a value
        // against null gives 1. Equal values give 0 and any other pair gives 1, so "a" against "b"
        // yields 1 and not an ordering.
        Assert.Equal(attendu, new Commande("Dupont").Compare(ox, y));
    }

    [Fact]
    public void Exceptions_MessagesDesRessources()
    {
        Assert.Equal("L'objet 42 de type Facture a été supprimé", new ObjectDeletedException("Facture", "42").Message);

        var client = new Commande("Dupont");
        var ex = new UpdateEntityCollectionException<Commande>("initial");
        Assert.Equal("initial", ex.Message);

        // InitializeMessage replaces the message; for a null element the wording depends only on
        // the action.
        ex.InitializeMessage(null, ActionRealiseSurObjet.Ajout);
        Assert.Equal("Erreur lors de l'action Ajout : aucun élément à ajouter", ex.Message);
        ex.InitializeMessage(null, ActionRealiseSurObjet.Modification);
        Assert.Equal("Erreur lors de l'action Modification : aucun élément à mettre à jour", ex.Message);
        ex.InitializeMessage(client, ActionRealiseSurObjet.Ajout);
        Assert.Equal($"Erreur lors de l'action Ajout : l'élément de type {typeof(Commande).FullName} (ObjectId : {client.ObjectId}) n'a pas pu être ajouté", ex.Message);
        ex.InitializeMessage(client, ActionRealiseSurObjet.Modification);
        Assert.Equal($"Erreur lors de l'action Modification : l'élément de type {typeof(Commande).FullName} (ObjectId : {client.ObjectId}) n'a pas pu être mis à jour", ex.Message);
    }

    [Fact]
    public void Services_SansContexte_LeveDIMissingInitialisationException()
    {
        // Clears the shared context so that Services finds no provider; the resulting message
        // names the entity class in angle brackets.
        LegacyAppContext.SetContext(null);

        var ex = Assert.Throws<DIMissingInitialisationException>(() => new Commande("Dupont").LireServices());
        Assert.Equal("Le fournisseur de services pour accéder à l'injection de dépendances de l'objet <Commande> n'a pas été initialisé.", ex.Message);
    }
}
