using System;
using GallaTor.Extensions;

namespace GallaTor.UI.Core {

   /// <summary>
   /// Cette classe est l'encapsulation de données nécessaires pour initialiser la barre de statut.
   /// </summary>
   /// <remarks>
   /// Cet objet désigne les paramètres qui seront employés pour initialiser la barre de statut d'une
   /// application, avec deux fonctions précises :
   /// <list type="bullet">
   /// <item named="Item1">
   /// Pour partager le traitemen tavec toutes les applications, en particulier au moment
   /// où le message est affiché.  Puisqu'un message ne devrait avoir qu'une seule
   /// barre de statut dans une application (et donc cette barre de statut montre les
   /// messages pour l'ensemble des formulaires), il convient que ce contrat soit commun
   /// pour toute l'application.
   /// </item>
   /// <item named="Item2">
   /// Ce contient a aussi pour effet d'hériter de <b>System.EventArgs</b>, ce qui permet
   /// d'utiliser les événements comme moyens de transfert d'informations entre les différentes
   /// faces du logiciel.
   /// </item>
   /// </list>
   /// </remarks>
   public sealed class StatusSetInfoEventArgs : EventArgs {

      /// <summary>
      /// Constructeur public de la classe <see cref="StatusSetInfoEventArgs"/>.
      /// </summary>
      /// <param name="iconIndex">index de l'icône à afficher dans le panneau d'icônes, 0 si aucun.</param>
      /// <param name="sMessage">Message à afficher dans le panneau d'informations d'état.</param>
      /// <param name="args">Tableau des paramètres de substitution à remplacer dans le message.</param>
      public StatusSetInfoEventArgs(int iconIndex, string sMessage, params object[] args) {
         // A null or empty message is refused before formatting, so Message is never built from
         // nothing; a message of blanks still passes and trims down to an empty string.
         if (string.IsNullOrEmpty(sMessage)) {
            throw new ArgumentNullException("sMessage");
         }
         IconIndex = iconIndex;
         // Formatting happens before Trim, so spaces produced by the substituted arguments at
         // either end are also removed.
         Message = sMessage.ToFormat(args).Trim();
         // This overload always sets DoEvents to true; use the other constructor to turn it off.
         DoEvents = true;
      }

      /// <summary>
      /// Constructeur public de la classe <see cref="StatusSetInfoEventArgs"/>.
      /// </summary>
      /// <param name="iconIndex">index de l'icône à afficher dans le panneau d'icônes, 0 si aucun.</param>
      /// <param name="sMessage">Message à afficher dans le panneau d'informations d'état.</param>
      /// <param name="bDoEvents" >Indique si les évènements système doivent '#' traités ou non.</param>
      /// <param name="args">Tableau des paramètres de substitution à remplacer dans le message.</param>
      public StatusSetInfoEventArgs(int iconIndex, string sMessage, bool bDoEvents, params object[] args) {
         // Same guard as the first constructor, so both ways of building the object refuse an
         // empty message.
         if (string.IsNullOrEmpty(sMessage)) {
            throw new ArgumentNullException("sMessage");
         }
         IconIndex = iconIndex;
         Message = sMessage.ToFormat(args).Trim();
         // The only difference from the first constructor is that the caller chooses whether
         // pending system events are processed.
         DoEvents = bDoEvents;
      }

      /// <summary>
      /// Index de l'icône à afficher dans le panneau d'icônes, 0 si aucun.
      /// </summary>
      public int IconIndex {
         get; private set;
      }

      /// <summary>
      /// Message à affiché dans le panneau d'informations d'état.
      /// </summary>
      public string Message {
         get; private set;
      }

      /// <summary>
      /// Indique si les événements système doivent '#' traités ou non.
      /// </summary>
      public bool DoEvents {
         get; private set;
      }
   }
}
