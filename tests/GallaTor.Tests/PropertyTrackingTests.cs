/*
 * Runs the same theories against PropertyTrackingObject and SerializablePropertyTrackingObject
 * through the ISuivi interface. Each test subclass overrides the four hooks to record their calls
 * in Journal. Creer also subscribes to both events, so the journal shows hooks and events in the
 * order they ran. Modifier raises Changing for every name, then Changed for every name.
 */
using System.ComponentModel;
using GallaTor.Objets.Core;
using Xunit;

namespace GallaTor.Tests;

public class PropertyTrackingTests
{
    private const string MessageNomVide = "Le nom de la propriété n'est pas défini";

    // Les deux classes de base, vues par le test au travers d'une même façade.
    private interface ISuivi : INotifyPropertyChanging, INotifyPropertyChanged
    {
        List<string> Journal { get; }
        bool RaisePropertyChangeEvents { get; set; }
        void Modifier(params string[] noms);
    }

    private sealed class Suivi : PropertyTrackingObject, ISuivi
    {
        public List<string> Journal { get; } = [];
        public void Modifier(params string[] noms) { OnPropertyChanging(noms); OnPropertyChanged(noms); }
        protected override void BeforePropertyChanging(string p) => Journal.Add("BeforeChanging:" + p);
        protected override void AfterPropertyChanging(string p) => Journal.Add("AfterChanging:" + p);
        protected override void BeforePropertyChanged(string p) => Journal.Add("BeforeChanged:" + p);
        protected override void AfterPropertyChanged(string p) => Journal.Add("AfterChanged:" + p);
    }

    [Serializable]
    private sealed class SuiviSerialisable : SerializablePropertyTrackingObject, ISuivi
    {
        public List<string> Journal { get; } = [];
        public void Modifier(params string[] noms) { OnPropertyChanging(noms); OnPropertyChanged(noms); }
        protected override void BeforePropertyChanging(string p) => Journal.Add("BeforeChanging:" + p);
        protected override void AfterPropertyChanging(string p) => Journal.Add("AfterChanging:" + p);
        protected override void BeforePropertyChanged(string p) => Journal.Add("BeforeChanged:" + p);
        protected override void AfterPropertyChanged(string p) => Journal.Add("AfterChanged:" + p);
    }

    /// <summary>
    /// The theories receive a class name, and Creer turns it into an instance.
    /// </summary>
    public static TheoryData<string> Classes => new() { nameof(Suivi), nameof(SuiviSerialisable) };

    private static ISuivi Creer(string classe)
    {
        ISuivi objet = classe == nameof(Suivi) ? new Suivi() : new SuiviSerialisable();
        // Handlers attached after construction add the Changing: and Changed: lines between the
        // hook lines.
        objet.PropertyChanging += (s, e) => objet.Journal.Add("Changing:" + e.PropertyName);
        objet.PropertyChanged += (s, e) => objet.Journal.Add("Changed:" + e.PropertyName);
        return objet;
    }

    [Theory]
    [MemberData(nameof(Classes))]
    public void Modification_LeveLesEvenementsEntreLesPointsDExtension(string classe)
    {
        var objet = Creer(classe);

        objet.Modifier("Nom");

        // For one name: the Before hook, then the event, then the After hook, for Changing and
        // then for Changed.
        Assert.Equal(new[]
        {
            "BeforeChanging:Nom", "Changing:Nom", "AfterChanging:Nom",
            "BeforeChanged:Nom", "Changed:Nom", "AfterChanged:Nom",
        }, objet.Journal);
    }

    [Theory]
    [MemberData(nameof(Classes))]
    public void PlusieursNoms_UnEvenementParNomDansLOrdre(string classe)
    {
        var objet = Creer(classe);

        objet.Modifier("A", "B");

        // With hook lines filtered out, every Changing comes before any Changed, each in argument
        // order.
        Assert.Equal(new[] { "Changing:A", "Changing:B", "Changed:A", "Changed:B" },
            objet.Journal.Where(l => !l.StartsWith("Before") && !l.StartsWith("After")));
    }

    [Theory]
    [MemberData(nameof(Classes))]
    public void RaisePropertyChangeEventsDesactive_FaitTaireEvenementsEtPointsDExtension(string classe)
    {
        var objet = Creer(classe);
        Assert.True(objet.RaisePropertyChangeEvents);

        // Turning events off also silences the four hooks, so nothing is recorded.
        objet.RaisePropertyChangeEvents = false;
        objet.Modifier("Nom");
        Assert.Empty(objet.Journal);

        objet.RaisePropertyChangeEvents = true;
        objet.Modifier("Nom");
        // Six entries: three for Changing and three for Changed.
        Assert.Equal(6, objet.Journal.Count);
    }

    [Theory]
    [MemberData(nameof(Classes))]
    public void NomVide_LeveArgumentExceptionMemeSansEvenements(string classe)
    {
        var objet = Creer(classe);

        // Les noms qui précèdent le nom vide ont déjà été signalés.
        var ex = Assert.Throws<ArgumentException>(() => objet.Modifier("A", ""));
        Assert.Equal(MessageNomVide, ex.Message);
        // The exception stops the Changing pass, so no Changed line is written for A.
        Assert.Equal(new[] { "Changing:A" }, objet.Journal.Where(l => l.StartsWith("Chang")));

        objet.RaisePropertyChangeEvents = false;
        // Name checking still runs when events are off: a null name gives ArgumentException, and a
        // null array gives ArgumentNullException.
        ex = Assert.Throws<ArgumentException>(() => objet.Modifier((string)null));
        Assert.Equal(MessageNomVide, ex.Message);
        Assert.Throws<ArgumentNullException>(() => objet.Modifier((string[])null));
    }
}
