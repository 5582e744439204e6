using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using GallaTor.UI.Core;

namespace GallaTor.Common {

	/// <summary>
	/// Classe utilitaire permettant d'appeller le navigateur par défaut.
	/// </summary>
	public static class Navigateur {

		/// <summary>
		/// Afficher un URL avec le navigateur par défaut.
		/// </summary>
		/// <param name="url">Adresse web à afficher</param>
		public static Process OpenUrl(Uri url) {
			// A null URL, or one of the three caught exceptions after it is shown to the user,
			// gives null. Any other exception propagates to the caller.
			if (url == null) {
				return null;
			}

			var sInfo = new ProcessStartInfo(url.ToString()) { UseShellExecute = true };

			try {
				return Process.Start(sInfo);
			}
			catch (Win32Exception ex) {
				UserMessage.MessageException(ex);
				return null;
			}
			catch (ObjectDisposedException exd) {
				UserMessage.MessageException(exd);
				return null;
			}
			catch (FileNotFoundException exf) {
				UserMessage.MessageException(exf);
				return null;
			}
		}

	}
}
