/*
 * Exercises the static service registry, which stores each service under the type it was
 * registered with. The tests cover register, retrieve, refusal of a duplicate, unregister and the
 * count. Each test starts with UnregisterAll because the registry is static and shared across
 * tests.
 */
using GallaTor.UI.Service;
using Xunit;

namespace GallaTor.Tests;

public class ServiceLocatorTests
{
    private interface IHorloge { DateTime Maintenant { get; } }

    private sealed class HorlogeFixe : IHorloge { public DateTime Maintenant => new(2024, 1, 2); }

    [Fact]
    public void ServiceEnregistre_EstRetrouveParSonTypeDEnregistrement()
    {
        ServiceLocator.UnregisterAll();
        var horloge = new HorlogeFixe();

        // The explicit type argument stores the instance under IHorloge. The next line infers
        // string from the argument.
        ServiceLocator.Register<IHorloge>(horloge);
        ServiceLocator.Register("texte");

        Assert.Same(horloge, ServiceLocator.Retrieve<IHorloge>());
        Assert.Equal("texte", ServiceLocator.Retrieve<string>());
        Assert.Equal(2, ServiceLocator.ServiceCount);
        // Rangé sous IHorloge : le type concret n'est pas connu.
        Assert.Throws<ArgumentException>(() => ServiceLocator.Retrieve<HorlogeFixe>());
        // Un second enregistrement du même type est refusé.
        Assert.Throws<ArgumentException>(() => ServiceLocator.Register<IHorloge>(new HorlogeFixe()));
        // The refused duplicate leaves the first registration in place.
        Assert.Same(horloge, ServiceLocator.Retrieve<IHorloge>());
    }

    [Fact]
    public void Unregister_RetireUnServiceUnregisterAllLesRetireTous()
    {
        ServiceLocator.UnregisterAll();
        ServiceLocator.Register<IHorloge>(new HorlogeFixe());
        ServiceLocator.Register(42);

        ServiceLocator.Unregister<IHorloge>();
        // Unregistering a type that was never registered neither throws nor changes ServiceCount.
        ServiceLocator.Unregister<Guid>();   // jamais enregistré : sans effet
        Assert.Equal(1, ServiceLocator.ServiceCount);
        Assert.Throws<ArgumentException>(() => ServiceLocator.Retrieve<IHorloge>());
        Assert.Equal(42, ServiceLocator.Retrieve<int>());

        ServiceLocator.UnregisterAll();
        Assert.Equal(0, ServiceLocator.ServiceCount);
    }

    [Fact]
    public void Retrieve_TypeInconnu_MessageNommeLeType()
    {
        ServiceLocator.UnregisterAll();

        var ex = Assert.Throws<ArgumentException>(() => ServiceLocator.Retrieve<IHorloge>());

        // The message contains the full type name of the missing service.
        Assert.Equal($"Une ressource portant le nom \"{typeof(IHorloge).FullName}\" n'est pas présente dans le container", ex.Message);
    }
}
