using System;

namespace GallaTor.UI.Core {

   /// <summary>
   /// Cet objet est la classe des arguments spécifiques passés à l'initialisation de la 
   /// barre de progression.
   /// </summary>
   /// <remarks>
   /// Cette classe a pour rôle d'encapsuler les informations relatives à l'initialisation de
   /// la barre de progression.  Cette classe hérite de <b>System.EventtArgs</b>, qui est un
   /// contrat qu'on peut exploiter dans une interface graphique.  Ainsi, le concepteur est en
   /// mesure de capter cet événement afin, entre autres, de pouvoir spécifier correctement 
   /// les paramètres de la barre de progression avant que celle-ci ne devienne visible.
   /// </remarks>
   public sealed class ProgressBarInitializeEventArgs: EventArgs {

      /// <summary>
      /// Constructeur public de la classe <see cref="ProgressBarInitializeEventArgs"/>.
      /// </summary>
      /// <param name="iMaximum">Valeur maximale de la barre de progression.</param>
      public ProgressBarInitializeEventArgs(int iMaximum) {
         // The maximum is stored without bounds checking; zero or a negative value reaches the
         // event handler as given.
         Maximum = iMaximum;
      }

      /// <summary>
      /// Valeur maximale de la barre de progression.
      /// <note type="note" title="Note">
      /// Lorsqu'un traitement graphique de ce genre est amorcé, une bonne SOUHAITABLE est de pouvoir 
      /// représenter l'état d'avancement par des valeurs discrètes, et bornées par une valeur maximale.  
      /// Si cette valeur n'est aps spécifiée, il vaut mieux utiliser une barre de défilement au lieu 
      /// d'une barre de progression, puisqu'en l'occurrence, elle serait inutile.
      /// </note>
      /// </summary>
      public int Maximum {get; private set;}
   }
}
