using System;

namespace GallaTor.UI.Core  {
   /// <summary>
   /// Cet objet est la classe des arguments spécifiques passés dans les mises à jour de la 
   /// barre de progression.
   /// </summary>
   /// <remarks>
   /// Cette classe hérite de <b>System.EventtArgs</b>, qui est un contrat qu'on peut exploiter 
   /// dans une interface graphique.  Ainsi, le concepteur est en mesure de capter cet événement afin 
   /// de pouvoir obtenir les informations relatives à la mise au point de la barre de progression.
   /// </remarks>
   public sealed class ProgressBarSetValueEventArgs: EventArgs {

      /// <summary>
      /// Constructeur public de la classe <see cref="ProgressBarSetValueEventArgs"/>.
      /// </summary>
      /// <param name="iValeur">Valeur actuelle de la barre de progression.</param>
      public ProgressBarSetValueEventArgs(int iValeur) {
         // The value is not compared against any maximum; keeping it within the range announced at
         // initialisation is the sender's job.
         Valeur = iValeur;
      }

      /// <summary>
      /// Position actuelle de la barre de progression.
      /// <note type="note" title="Note">
      /// Si la valeur de la barre de progression n'est pas borné par une borne maximale, il ne
      /// faudrait pas utiliser une telle bar de progression puisque cette dernière ne progressera pas 
      /// d'aucune façon.  Il faut plutôt employer le contrôle <see cref="CB_UI_Winforms.CBStatusBarPanel"/>.SetMarqueePosition().
      /// </note>
      /// </summary>
      public int Valeur {get; private set;}
   }
}
