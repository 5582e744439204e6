/*
 * Checks that the provider given to LegacyAppContext.SetContext is the one that entities read
 * through BaseEntity.Services. The last call wins, and the test resets the context in a finally
 * block. Also covers the fresh empty providers from DIHelper and the two messages of
 * DIMissingInitialisationException.ThrowIfNull.
 */
using GallaTor.Hosting;
using GallaTor.Objets.Core;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace GallaTor.Tests;

public class HostingTests
{
    private sealed class Facture : BaseEntity
    {
        public override string TypeEntiteMetier => "Facture";
        public override string IdentiteEntiteMetier => "F1";
        /// <summary>
        /// Exposes the inherited Services property so the test can compare it with the provider it
        /// set.
        /// </summary>
        public IServiceProvider LireServices() => Services;
    }

    private sealed class Tarif { }

    [Fact]
    public void SetContext_LeFournisseurEstCeluiQueDonnentLesEntites()
    {
        var collection = new ServiceCollection();
        collection.AddSingleton<Tarif>();
        using var fournisseur = collection.BuildServiceProvider();
        try
        {
            LegacyAppContext.SetContext(fournisseur);

            // Two separate Facture instances both see the provider set before they were created.
            Assert.Same(fournisseur, new Facture().LireServices());
            Assert.NotNull(new Facture().LireServices().GetService<Tarif>());

            // Le dernier appel l'emporte.
            var vide = DIHelper.GetEmptyServiceProvider();
            LegacyAppContext.SetContext(vide);
            Assert.Same(vide, new Facture().LireServices());
        }
        finally
        {
            // SetContext is called on the type, so its setting would outlive this test; it is
            // reset to null even when an assertion fails.
            LegacyAppContext.SetContext(null);
        }
    }

    [Fact]
    public void GetEmptyServiceProvider_NouveauFournisseurSansService()
    {
        var premier = DIHelper.GetEmptyServiceProvider();

        Assert.Null(premier.GetService(typeof(Tarif)));
        // Each call builds a new provider instead of returning a shared one.
        Assert.NotSame(premier, DIHelper.GetEmptyServiceProvider());
    }

    [Fact]
    public void ThrowIfNull_MessageAvecOuSansNomDObjet()
    {
        // A non-null provider passes, with or without an object name.
        DIMissingInitialisationException.ThrowIfNull(DIHelper.GetEmptyServiceProvider());
        DIMissingInitialisationException.ThrowIfNull(DIHelper.GetEmptyServiceProvider(), "Facture");

        var ex = Assert.Throws<DIMissingInitialisationException>(() => DIMissingInitialisationException.ThrowIfNull(null));
        Assert.Equal("Le fournisseur de services pour accéder à l'injection de dépendances n'a pas été initialisé.", ex.Message);
        ex = Assert.Throws<DIMissingInitialisationException>(() => DIMissingInitialisationException.ThrowIfNull(null, "Facture"));
        Assert.Equal("Le fournisseur de services pour accéder à l'injection de dépendances de l'objet <Facture> n'a pas été initialisé.", ex.Message);
    }
}
