using System;
using GallaTor.Diagnostics;
using GallaTor.UI.Core;

namespace GallaTor.Objets.Core
{
    /// <summary>
    /// Classe dérivée d'EventArgs, pour passer les paramètres d'un message utilisateur
    /// </summary>
    public sealed class MessageEventArgs : EventArgs
    {
        #region Constructeur
        /// <summary>
        /// Texte du message
        /// </summary>
        public string Message
        {
            // Set only in the constructor; a null message is not rejected.
            get;
            private set;
        }


        /// <summary>
        /// Icône associée au message
        /// </summary>
        public FormIcons Icone
        {
            get;
            private set;
        }

        /// <summary>
        /// Méthode constructeur
        /// </summary>
        /// <param name="sMessage">Texte du message</param>
        /// <param name="eIcone">Icône associée au message</param>
        public MessageEventArgs(string sMessage, FormIcons eIcone)
        {
            // Both values are stored as given; the icon decides how the message is presented.
            Message = sMessage;
            Icone = eIcone;
        }
        #endregion
    }
}
