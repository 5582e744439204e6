using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Net.Sockets;
using System.Security.Principal;
using System.Text;
using System.Linq;
using GallaTor.Domain.Authorization;
using GallaTor.Extensions;

namespace GallaTor.Objets.Security {

   /// <summary>
   /// Encapsule les informations relatives à un utilisateur de l'application.
   /// </summary>
   public abstract class BaseUser : GenericIdentity, IPrincipal {

         /// <summary>
      /// Vérifie si cet identifiant désigne le compte 'VelbeTro', lequel est doté des priviès de
      /// super utilisateur.
      /// </summary>
      /// <returns>VRAI si c'est le compte <b>VelbeTro</b>, sinon FAUX.</returns>
      protected abstract bool CheckIsVelbeTro();

      /// <summary>
      /// Vérifie si l'application s'exécute en mode 'Demo' à partir d'un poste externe.
      /// </summary>
      /// <returns>VRAI si c'est en mode 'Demo' sur un poste externe, sinon FAUX.</returns>
      protected abstract bool CheckIsRunningHome();


      /// <summary>
      /// Constructeur public de la classe <see cref="BaseUser"/>.
      /// </summary>
      /// <param name="name">Nom de l'identité associée à cet utilisateur (Windows / Utilisateur).</param>
      /// <param name="type">Type de compte (Windows / Utilisateur).</param>
      protected BaseUser(string name, string type)
         : base(name, type) {
         // The base constructor always initialises with no specific name, so ApplicationUserName
         // starts equal to Name; a subclass can call Init again with its own name.
         Init(string.Empty);
      }

      /// <summary>
      /// Initialise l'identité de l'utilisateur.
      /// </summary>
      /// <param name="specificUserName">Identifiant spécifique à l'application à utiliser.</param>
      protected void Init(string specificUserName) {

         // Vérifie si l'identification spécifique sert pour cette application
         ApplicationUserName = string.IsNullOrEmpty(specificUserName) ? Name : specificUserName;

         // Initialise les propriétés de l'utilisateur liées au réseau
         HostName = Dns.GetHostName();
         // When the host name resolves to nothing or only to loopback or IPv6 addresses, AdresseIP
         // stays null.
         var adresses = Dns.GetHostAddresses(HostName);
         foreach (var addrTest in adresses) {
            // The first non-loopback IPv4 address in resolver order wins; on a machine with
            // several network cards, that order decides which one is kept.
            if (!(IPAddress.IsLoopback(addrTest)) && (addrTest.AddressFamily == AddressFamily.InterNetwork)) {
               AdresseIP = addrTest;
               break;
            }
         }

         // Recherche du machine, du domaine et du nom d'utilisateur
         MachineName = Environment.MachineName;
         // Only the first backslash separates the domain. For example "DOM\\jdoe" gives domain
         // "DOM" and user "jdoe"; without a backslash the index is -1, the domain is empty and the
         // whole name is kept.
         var iSeparateur = ApplicationUserName.IndexOf("\\", StringComparison.Ordinal);
         var sDomaine = iSeparateur < 0 ? string.Empty : ApplicationUserName.Substring(0, iSeparateur);
         // Adding 1 to the separator index also handles the no-separator case, because -1 + 1 = 0
         // keeps the full string.
         var sNomUtilisateur = ApplicationUserName.Substring(iSeparateur + 1);

         // Si le nom d'ordinateur est le même que le domaine, c'est un login local
         if ((sDomaine ?? "") == (MachineName ?? "")) {
            // For a local login Domaine is cleared, which makes IsDomainUser false.
            Domaine = string.Empty;
            TypeUtilisateur = UserAutentificationType.LocalMachine;
         }

            // Sinon, c'est un login de domaine
         else {
            // A name with no domain on a machine with a non-empty name lands here with an empty
            // Domaine, so it is typed WindowsDomain even though IsDomainUser is false.
            Domaine = sDomaine;
            TypeUtilisateur = UserAutentificationType.WindowsDomain;
         }

         // The stored user name is uppercased with the invariant culture, so it does not depend on
         // the current UI culture.
         NomUtilisateur = sNomUtilisateur.ToUpperInvariant();
      }

      /// <summary>
      /// Renvoie le type d'identification associé à cet utilisateur (Windows / Utilisateur).
      /// </summary>
      public IIdentity Identity
      {
         // Each read builds a new GenericPrincipal; the profile list itself is populated only
         // once.
         get { return  GetPrincipal(this).Identity; }
      }

      /// <summary>
      /// Vérifie si cette identité possède un privilège donné.
      /// </summary>
      /// <param name="role">Rôle à vérifier.</param>
      /// <returns>VRAI si cette identité possède les privilèges spécifiés, sinon FAUX.</returns>
      public bool IsInRole(string role) {
         // Role checks follow GenericPrincipal's rules against the strings that OnPopulateProfils
         // supplied.
         return GetPrincipal(this).IsInRole(role);
      }

      /// <summary>
      /// Identifie les privilèges accordés à cet utilisateur.
      /// </summary>
      protected AutorisationDictionary Autorisations {
         get {
            // OnPopulateAutorisations runs once, on first access; later changes to the source are
            // not seen by this instance.
            if (!_droitsInitialized) {
               var dicDroits = new AutorisationDictionary();
               OnPopulateAutorisations(dicDroits);
               // The flag is set only after the override returns, so an exception from it leaves
               // the cache empty and the next access tries again.
               _droits = dicDroits;
               _droitsInitialized = true;
            }
            return _droits;
         }
      }
      AutorisationDictionary _droits;
      bool _droitsInitialized;

      /// <summary>
      /// Permet d'obtenir une liste formatée des droits pour inscrire cette information n'importe où.
      /// </summary>
      public string AutorisationsText {
         get {
            var sb = new StringBuilder();
            // Entries come out in dictionary order, one per line, with no trailing line break.
            foreach (var auth in Autorisations.Values) {
               if (sb.Length == 0) {
                  sb.Append(auth.ToString());
               } else {
                  sb.Append(Environment.NewLine + auth);
               }
            }
            return sb.ToString();
         }
      }

      /// <summary>
      /// Énumère la collection des rôles associées à cet utilisateur.
      /// </summary>
      protected StringCollection Profils {
         get {
            // Profiles are loaded lazily and once, in the same way as the authorisations.
            if (!_profilsInitialized) {
               var profils = new StringCollection();
               OnPopulateProfils(profils);
               _profils = profils;
               _profilsInitialized = true;
            }
            return _profils;
         }
      }
      StringCollection _profils;
      bool _profilsInitialized;

      /// <summary>
      /// Permet d'obtenir une liste formatée des rôles pour inscrire cette information n'importe où.
      /// </summary>
      public string ProfilsText {
         get {
            var sb = new StringBuilder();
            // Profiles are joined with "; ". For example A and B give "A; B", and an empty
            // collection gives an empty string.
            foreach (var profil in Profils) {
               if (sb.Length == 0) {
                  sb.Append(profil);
               } else {
                  sb.Append("; " + profil);
               }
            }
            return sb.ToString();
         }
      }

      /// <summary>
      /// Type de comptes Windows/Utilisateur.
      /// </summary>
      public UserAutentificationType TypeUtilisateur { get; private set; }

      /// <summary>
      /// Voici le nom d'utilisateur spécifique à l'application.
      /// </summary>
      public string ApplicationUserName { get; private set; }

      /// <summary>
      /// Indique si le nom d'utilisateur spécifique à l'application diffère du nom de l'identité.
      /// </summary>
      public bool IsSpecificUser {
         get {
            // Trim and ToUpperInvariant never return null, so the null-coalescing has no effect. A
            // name that differs only by case or surrounding spaces does not count as specific.
            return (ApplicationUserName.Trim().ToUpperInvariant() ?? "") != (Name.Trim().ToUpperInvariant() ?? "");
         }
      }

      /// <summary>
      /// Nom d'utilisateur, sans le nom du domaine
      /// </summary>
      public string NomUtilisateur { get; private set; }

      /// <summary>
      /// Nom du domaine.
      /// </summary>
      /// <remarks>
      /// Cette proprté sert à vérifier si l'utilisateur dépend d'un domaine
      /// ou s'il est un utilisateur du poste local
      /// </remarks>
      /// <returns>Nom du domaine</returns>
      public string Domaine { get; private set; }

      /// <summary>
      /// Renvoie le nom du poste de travail
      /// </summary>
      /// <returns>Nom de l'ordinateur local</returns>
      public string MachineName { get; private set; }

      /// <summary>
      /// Adresse IP
      /// </summary>
      /// <returns>Autre que 127.0.0.1</returns>
      public IPAddress AdresseIP { get; private set; }

      /// <summary>
      /// Nom d'hôte DNS du poste local.
      /// </summary>
      public string HostName { get; private set; }

      /// <summary>
      /// Vérifie si l'utilisateur associé à cette identité est du domaine
      /// </summary>
      /// <returns>VRAI si l'utilisateur est du domaine, sinon FAUX.</returns>
      public bool IsDomainUser {
         get {
            // This is true only when Init stored a domain, which happens only when the domain part
            // differs from the machine name.
            return !string.IsNullOrEmpty(Domaine);
         }
      }

      /// <summary>
      /// Vérifie si cet identifiant désigne le compte 'VelbeTro', lequel est doté des priviès de
      /// super utilisateur.
      /// </summary>
      /// <returns>VRAI si c'est le compte <b>VelbeTro</b>, sinon FAUX.</returns>
      public bool IsVelbeTro {
         get {
            // The answer comes entirely from the subclass; CoreUser always returns false.
            return CheckIsVelbeTro();
         }
      }

      /// <summary>
      /// Vérifie si l'application s'exécute en mode 'Demo' à partir d'un poste externe.
      /// </summary>
      /// <returns>VRAI si c'est en mode 'Demo' sur un poste externe, sinon FAUX.</returns>
      public bool IsRunningHome {
         get {
            return CheckIsRunningHome();
         }
      }

      /// <summary>
      /// Identifiant associé à l'application.
      /// </summary>
      /// <remarks>
      /// La table des rôles est à usage local, tandis que la table des droits est commune
      /// à toutes les applications.
      /// Il y a donc peu de chance qu'une application se serve de la table des droits d'une autre
      /// application ... même si ce ne servait à rien d'interdire cette opération.
      /// Lorsqu'une application s'identifie ce Guid associée à son enregistrement, on pourra
      /// limiter les rôles de cette dernière aux droits requis, plutôt que de considérer tous
      /// les droits aussi bien appartenant aux autres applications.
      /// </remarks>
      protected int InternalApplicationId {
         // This value is the prefix of every lookup key, so it must be set to match the keys the
         // subclass stored before IsGranted can find anything.
         get; set;
      }

      /// <summary>
      /// Méthode permettant de remplir la liste des privilèges accordés dans l'application.
      /// </summary>
      /// <param name="dicAutorisations">Dictionnaire des droits de type 'Autorisation'.</param>
      protected virtual void OnPopulateAutorisations(AutorisationDictionary dicAutorisations) {
      }

      /// <summary>
      /// Méthode permettant de remplir la liste des rôles accordés dans l'application.
      /// </summary>
      /// <param name="colProfils">Collection des rôles.</param>
      protected virtual void OnPopulateProfils(StringCollection colProfils) {
      }

      /// <summary>
      /// Vérifie si l'utilisateur peut accéder à de droit (droit d'accès).
      /// </summary>
      /// <param name="idTypeDroit">Identifiant unique du droit sur lequel l'accès est demandé.</param>
      /// <param name="typeAutorisation">Accès à vérifier.</param>
      /// <returns>VRAI si l'accès est accordé, sinon FAUX.</returns>
      public bool IsGranted(string idTypeDroit, PermissionType typeAutorisation) {
         // The key is rebuilt from InternalApplicationId, while the dictionary is keyed by
         // TypeDroitUniqueId; the two must produce the same text for a lookup to succeed.
         var sKey = BuildUniqueId(InternalApplicationId, idTypeDroit);
         Autorisation droit;
         // A right that is not in the dictionary denies every kind of permission.
         if (Autorisations.TryGetValue(sKey, out droit)) {
            switch (typeAutorisation) {
               case PermissionType.Acces:
                  return droit.Acces;
               case PermissionType.Visualisation:
                  return droit.Visualisation;
               case PermissionType.Execution:
                  return droit.Execution;
               case PermissionType.Ajout:
                  return droit.Ajout;
               case PermissionType.Modification:
                  return droit.Modification;
               case PermissionType.Suppression:
                  return droit.Suppression;
               case PermissionType.Special:
                  // Special is rejected only when the right exists; for an unknown right the call
                  // returns false instead of throwing.
                  throw new NotSupportedException("Le type de permission 'Special' n'est pas supporté au niveau de la classe 'BaseUser'.");
               case PermissionType.None:
                  return false;
            }
         }
         // Enum values not listed in the switch also end here and are denied.
         return false;
      }

      /// <summary>
      /// Le nom d'utilisateur en paramètre ne doit pas dépasser la
      /// longueur du champ maximale prévue à cet effet dans la table
      /// Profil d'utilisateur
      /// </summary>
      /// <param name="iMaxLength">Longueur maximale du champ INVUSERNAME</param>
      /// <returns>Le nom nom utilisateur, tronqué sans ses espaces à droite, en majuscule</returns>
      public string GetNomUtilisateurTruncated(int iMaxLength) {
         // The length is measured after Trim, and both paths return the trimmed name. For
         // example "AB " with a maximum of 2 is returned as "AB".
         if (NomUtilisateur.Trim().Length <= iMaxLength) {
            return NomUtilisateur.Trim().ToUpperInvariant();
         }
         return NomUtilisateur.Trim().Substring(0, iMaxLength).ToUpperInvariant();
      }

      /// <summary>
      /// Construit une représentation de l'identifiant d'un droit.
      /// </summary>
      /// <param name="idApplication">Identifiant unique d'une application.</param>
      /// <param name="idTypeDroit">Identifiant unique d'un droit dans une application donnée.</param>
      /// <returns>Représentation unique à partir des paramètres mentionnés.</returns>
      public static string BuildUniqueId(int idApplication, string idTypeDroit) {
         // The key uses the invariant culture. For example application 3 and right "X" give
         // "[App_3]X".
         return "[App_{0}]{1}".ToFormatInvariant(idApplication, idTypeDroit);
      }

      /// <summary>
      /// Construit le principal associé à une identité, avec ses rôles.
      /// </summary>
      /// <param name="identity">Identité de l'utilisateur.</param>
      /// <returns>Principal portant l'identité et ses rôles.</returns>
      public static GenericPrincipal GetPrincipal(BaseUser identity) {
         if (identity == null) {
            throw new ArgumentNullException("identity");
         }
         // The profiles are copied, so later changes to the collection do not affect a principal
         // that has already been built.
         return new GenericPrincipal(identity, identity.Profils.Cast<string>().ToArray());
      }

      /// <summary>
      /// Cette classe est un objet utilitaire pour gérer des accès particuliers à certains
      /// droits qui auraient été accordés.
      /// </summary>
      /// <remarks>
      /// Lorsque plusieurs droits sont accordés, il faut comptabiliser <b>l'union</b> des droits.
      /// Lorsqu'un profil accorde à un type spécifique en ayant qu'un seul des droits accordés,
      /// il faut pouvoir réutiliser les droits accordés pour d'autres objets  !
      /// Si plusieurs profils désignent le même type de droit accordé de façon différente,
      /// il faut totaliser l'union des droits, car une seule autorisation peut donner accès <b>OU</b> bloquer l'accès.
      /// Dans le standard GallaTor, seul l'accès est bloqué, parce que l'absence de droit
      /// n'accorde aucun droit.  Exemple : si un profil A donne le droit d'accès dans une liste,
      /// un autre profil B donne accès pour la modifier et un préfil C donne le droit de l'imprimer,
      /// le résultat doit permettre l'accès à la liste, donner le droit de la modifier ET
      /// le droit de l'imprimer.  Ainsi, on ne doit pas écraser aucun droit, car c'est l'union
      /// de tous les droits qui donne les privilèges d'accès réel.
      /// 
      /// Avec cet objet, on peut conserver une trace de chacun des champs.
      /// </remarks>
      protected sealed class Autorisation {

         /// <summary>
         /// Constructeur public de la classe <see cref="Autorisation" />.
         /// </summary>
         /// <param name="droit">Droit accordé à cet utilisateur.</param>
         public Autorisation(IDroitAffecte droit) {
            if (droit == null) {
               throw new ArgumentNullException("droit");
            }
            // The identity fields are fixed on the first right; every later merge must carry the
            // same application and type code.
            UniqueId = droit.TypeDroitUniqueId;
            CodeTypeDroit = droit.CodeTypeDroit;
            CodeApplication = droit.CodeApplication;
            // Starting from all-false, the first merge copies exactly the permissions granted by
            // this right.
            IntegreDroit(droit);
         }

         /// <summary>
         /// Affiche une représentation littérale de cet objet.
         /// 
         /// Cette opération a passablement d'importance, puisqu'elle affiche le résultat
         /// du contenu pour l'objet actuel plutôt que celui du super.
         /// Ceci est important si l'on considère que cet objet est devenu un élément de clé
         /// dans une autre collection.
         /// </summary>
         /// <returns>Chaîne représentant l'état d'aut.</returns>
         public override string ToString() {
            // The output lists granted permissions. For example Acces plus Ajout gives
            // "ID(Acces/Ajout)", and no permissions gives "ID()".
            var chaine = UniqueId + "(";
            if (Acces) {
               chaine = chaine + "/Acces";
            }
            if (Visualisation) {
               chaine = chaine + "/Visualisation";
            }
            if (Execution) {
               chaine = chaine + "/Execution";
            }
            if (Ajout) {
               chaine = chaine + "/Ajout";
            }
            if (Modification) {
               chaine = chaine + "/Modification";
            }
            if (Suppression) {
               chaine = chaine + "/Suppression";
            }
            // This removes the slash left before the first permission.
            chaine = chaine.Replace("(/", "(");
            return chaine + ")";
         }

         /// <summary>
         /// Identifiant unique du droit [CodeApplication] + CodeTypeDroit.
         /// </summary>
         public string UniqueId { get; private set; }

         /// <summary>
         /// Identifiant unique du droit DANS l'application.
         /// </summary>
         public string CodeTypeDroit { get; private set; }

         /// <summary>
         /// Application associée à ce droit.
         /// </summary>
         public int CodeApplication { get; private set; }

         /// <summary>
         /// Accès à la ressource désignée par 'CodeTypeDroit' (niveau le plus
         /// bas d'autorisation à cette ressource).
         /// <note type="note" title="Note">
         /// Il faut prévoir un système de blocage plus efficace
         /// au niveau des autorisations des rôles ...
         /// </note>
         /// </summary>
         public bool Acces { get; private set; }

         /// <summary>
         /// Autorisation d'afficher cette ressource.
         /// </summary>
         public bool Visualisation { get; private set; }

         /// <summary>
         /// Permission d'exécuter cette ressource.
         /// </summary>
         public bool Execution { get; private set; }

         /// <summary>
         /// Autorisation d'ajouter des éléments dans la ressource
         /// désignée.
         /// </summary>
         public bool Ajout { get; private set; }

         /// <summary>
         /// Autorisation de modifier l'état d'une ressource désignée.
         /// </summary>
         public bool Modification { get; private set; }

         /// <summary>
         /// Autorisation de supprimer un élément dans la ressource désignée.
         /// </summary>
         public bool Suppression { get; private set; }

         /// <summary>
         /// <note type="note" title="Note">
         /// Méthode servant à compter des droits ayant le même UniqueAppId, puisqu'un seul droit
         /// accordant l'accès suffit pour comptabiliser le droit de l'utilisateur !
         /// </note>
         /// </summary>
         /// <param name="droit">Objet devant être comparé pour déteminer si un niveau d'accès est supérieur ou non, de sorte qu'il faille modifier les droits associés à ce dernier.</param>
         public void IntegreDroit(IDroitAffecte droit) {
            if (droit == null) {
               throw new ArgumentNullException("droit");
            }
            // Identifie les droits, en considèrant que la comparaison des niveaux ne servirait à rien
            // s'il fallait comparer deux autorisations de droits différents ...
            if ((CodeTypeDroit ?? "") != (droit.CodeTypeDroit ?? "") | CodeApplication != droit.CodeApplication) {
               throw new InvalidOperationException(CB_Objets_Security.Autorisation_IntegreDroit_InvalidOperationException);
            }
            // Each flag can only go from false to true, so merging is a union and no role can take
            // away a permission another role granted.
            if (!Acces & droit.Acces) {
               Acces = droit.Acces;
            }
            if (!Visualisation & droit.Visualisation) {
               Visualisation = droit.Visualisation;
            }
            if (!Execution & droit.Execution) {
               Execution = droit.Execution;
            }
            if (!Ajout & droit.Ajout) {
               Ajout = droit.Ajout;
            }
            if (!Modification & droit.Modification) {
               Modification = droit.Modification;
            }
            if (!Suppression & droit.Suppression) {
               Suppression = droit.Suppression;
            }
         }
      }

      /// <summary>
      /// 	Dictionnaire des droits spécifiques associés à l'application dont l'utilisateur est au moins
      /// responsable de son authentification.
      /// </summary>
      [Serializable]
      protected sealed class AutorisationDictionary : Dictionary<string, Autorisation> {
         /// <summary>
         /// Constructeur de la classe.
         /// </summary>
         public AutorisationDictionary() {
         }

         /// <summary>
         /// Ajoute, inscrit ou intègre un rôle associé à un droit dans la collection des autorisations
         /// accordées à l'utilisateur.
         /// </summary>
         /// <param name="droit">Droit à intégrer dans la collection.</param>
         public void Add(IDroitAffecte droit) {
            // A null right is ignored silently, unlike the Autorisation constructor, which throws.
            if (droit == null) {
               return;
            }

            // == Voici les deux opérations dont la fonction est d'écrire
            // == le dictionnaire des autorisations.
            //
            // Cela signifie soit décider d'ajouter une nouvelle autorisation
            // associée à ce droit, parce que la collection est nouvelle
            // ou que le droit n'y est pas encore inscrit.
            //
            // Cela signifie aussi que si un droit est accordé deux fois,
            // dans deux RôlesAffectes différents, il faut bien additionner
            // les autorisations deux fois plutôt que de les effacer en les
            // remplaçant.

            if (ContainsKey(droit.TypeDroitUniqueId)) {

               // L'élément est déjà inscrit dans la collection, il faut
               // comptabiliser les niveaux d'autorisations.
               this[droit.TypeDroitUniqueId].IntegreDroit(droit);
            } else {

               // L'élément n'existe pas, il faut donc l'inscrire
               // dans la collection des autorisations.
               Add(droit.TypeDroitUniqueId, new Autorisation(droit));
            }
         }
      }
   }
}
