/*
 * Tests for BaseUser cover several areas: splitting the login into a domain and an upper-cased
 * user name, the authentication type, profiles and roles, the merging of rights that share a key,
 * and IsGranted for each permission. Utilisateur runs as application 7 and hands the rights and
 * profiles given to its constructor to the two populate overrides.
 */
using System.Collections.Specialized;
using System.Net;
using GallaTor.Domain.Authorization;
using GallaTor.Objets.Security;
using Xunit;

namespace GallaTor.Tests;

public class BaseUserTests
{
    private const int App = 7;

    /// <summary>
    /// TypeDroitUniqueId is always built from App and Code. Two rights with the same Code therefore
    /// share a key even when their CodeApplication or CodeTypeDroit differ, which the
    /// incompatibility test relies on.
    /// </summary>
    private sealed record Droit(string Code, bool Acces = false, bool Visualisation = false, bool Execution = false,
        bool Ajout = false, bool Modification = false, bool Suppression = false, int CodeApplication = App,
        string CodeTypeDroit = null) : IDroitAffecte
    {
        public string TypeDroitUniqueId => BaseUser.BuildUniqueId(App, Code);
        /// <summary>
        /// When no type code is given, the right's own Code stands in for it, keeping both
        /// attributes in agreement.
        /// </summary>
        string IDroitAffecte.CodeTypeDroit => CodeTypeDroit ?? Code;
    }

    private sealed class Utilisateur : BaseUser
    {
        private readonly Droit[] _droits;
        private readonly string[] _profils;

        public Utilisateur(string nom, Droit[] droits = null, params string[] profils) : base(nom, "Test")
        {
            // Application 7 matches App, so the keys of the rights read [App_7] followed by the
            // code.
            InternalApplicationId = App;
            _droits = droits ?? [];
            _profils = profils;
        }

        protected override bool CheckIsVelbeTro() => false;
        protected override bool CheckIsRunningHome() => false;
        protected override void OnPopulateAutorisations(AutorisationDictionary dic)
        {
            // Rights are added one by one, and those sharing a key are merged by the dictionary.
            foreach (var d in _droits) dic.Add(d);
        }
        protected override void OnPopulateProfils(StringCollection col) => col.AddRange(_profils);
    }

    [Fact]
    public void UtilisateurDuDomaine_IdentiteProfilsEtDroits()
    {
        var user = new Utilisateur(@"ENTREPRISE\jdupont",
            [new Droit("FACTURES", Acces: true), new Droit("FACTURES", Modification: true), new Droit("CLIENTS", Visualisation: true)],
            "Comptable", "Lecteur");

        // The login is split at the backslash, and the user name is upper-cased.
        Assert.Equal(("ENTREPRISE", "JDUPONT"), (user.Domaine, user.NomUtilisateur));
        Assert.Equal(UserAutentificationType.WindowsDomain, user.TypeUtilisateur);
        Assert.True(user.IsDomainUser);
        Assert.Equal(Dns.GetHostName(), user.HostName);
        Assert.Equal(Environment.MachineName, user.MachineName);

        // Profiles are joined with a semicolon and a space, in the order given.
        Assert.Equal("Comptable; Lecteur", user.ProfilsText);
        Assert.True(user.IsInRole("Lecteur"));
        Assert.False(user.IsInRole("Admin"));

        // Union des droits accordés par plusieurs profils.
        Assert.Equal("[App_7]FACTURES(Acces/Modification)" + Environment.NewLine + "[App_7]CLIENTS(Visualisation)", user.AutorisationsText);
        // FACTURES holds Modification from its second right and CLIENTS only Visualisation, so the
        // same permission gives different answers.
        Assert.True(user.IsGranted("FACTURES", PermissionType.Modification));
        Assert.False(user.IsGranted("CLIENTS", PermissionType.Modification));
    }

    /// <summary>
    /// A login whose prefix is the local machine name gives LocalMachine with an empty domain. A
    /// login with no backslash gives an empty domain yet WindowsDomain. Only the first backslash
    /// splits, so A\B\c gives domain A and user B\C.
    /// </summary>
    [Theory]
    [InlineData(@"DOM\jdoe", "DOM", "JDOE", UserAutentificationType.WindowsDomain, true)]
    [InlineData(@"{machine}\jdoe", "", "JDOE", UserAutentificationType.LocalMachine, false)]
    [InlineData("jdoe", "", "JDOE", UserAutentificationType.WindowsDomain, false)]
    [InlineData(@"A\B\c", "A", @"B\C", UserAutentificationType.WindowsDomain, true)]
    public void Login_DomaineSepareDuNomEtPosteLocal(string login, string domaine, string nom,
        UserAutentificationType type, bool duDomaine)
    {
        // The placeholder is filled at run time so the local-machine case matches whatever host
        // runs the tests.
        var user = new Utilisateur(login.Replace("{machine}", Environment.MachineName));

        Assert.Equal((domaine, nom, type, duDomaine), (user.Domaine, user.NomUtilisateur, user.TypeUtilisateur, user.IsDomainUser));
    }

    [Theory]
    [InlineData(PermissionType.Acces)]
    [InlineData(PermissionType.Visualisation)]
    [InlineData(PermissionType.Execution)]
    [InlineData(PermissionType.Ajout)]
    [InlineData(PermissionType.Modification)]
    [InlineData(PermissionType.Suppression)]
    public void IsGranted_ChaquePermissionLitSonPropreDroit(PermissionType accordee)
    {
        var droit = new Droit("DROIT",
            Acces: accordee == PermissionType.Acces, Visualisation: accordee == PermissionType.Visualisation,
            Execution: accordee == PermissionType.Execution, Ajout: accordee == PermissionType.Ajout,
            Modification: accordee == PermissionType.Modification, Suppression: accordee == PermissionType.Suppression);
        var user = new Utilisateur("jdoe", [droit]);

        // Special is left out of the loop because asking it for a known right throws, while for an
        // unknown right it returns false.
        foreach (var p in Enum.GetValues<PermissionType>().Where(p => p != PermissionType.Special))
        {
            Assert.Equal(p == accordee, user.IsGranted("DROIT", p));
            Assert.False(user.IsGranted("INCONNU", p));
        }

        Assert.Throws<NotSupportedException>(() => user.IsGranted("DROIT", PermissionType.Special));
        Assert.False(user.IsGranted("INCONNU", PermissionType.Special));
    }

    [Theory]
    [InlineData("AUTRE_CODE", App)]   // même clé, autre code de droit
    [InlineData("DROIT", 99)]         // même clé, autre application
    public void DroitsIncompatibles_MemeCleLeveInvalidOperationException(string codeTypeDroit, int codeApplication)
    {
        // Two rights share the key [App_7]DROIT but disagree on application or type code.
        // Construction succeeds, and the error appears only when AutorisationsText is read.
        var user = new Utilisateur("jdoe",
            [new Droit("DROIT", Acces: true), new Droit("DROIT", Ajout: true, CodeApplication: codeApplication, CodeTypeDroit: codeTypeDroit)]);

        var ex = Assert.Throws<InvalidOperationException>(() => user.AutorisationsText);
        Assert.StartsWith("Les droits suivants ne peuvent pas être intégrés car leurs attributs ne sont pas en accord", ex.Message);
    }

    [Fact]
    public void NomTronqueIdentifiantUniqueEtPrincipal()
    {
        var user = new Utilisateur(@"DOM\jeandupont", null, "Admin");

        // The name is cut to the given length; a length equal to the name returns it whole.
        Assert.Equal("JEAN", user.GetNomUtilisateurTruncated(4));
        Assert.Equal("JEANDUPONT", user.GetNomUtilisateurTruncated(10));
        Assert.Equal("[App_3]X", BaseUser.BuildUniqueId(3, "X"));

        // The principal uses the user itself as identity and answers IsInRole from its profiles.
        var principal = BaseUser.GetPrincipal(user);
        Assert.Same(user, principal.Identity);
        Assert.True(principal.IsInRole("Admin"));
        Assert.Throws<ArgumentNullException>(() => BaseUser.GetPrincipal(null));
    }
}
