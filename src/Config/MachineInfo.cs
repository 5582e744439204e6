/*
 * Builds a fresh text on each read from Environment values, one "label : value" line per item, so
 * the log header shows the machine's current state.
 */
using System;
using System.Text;

namespace GallaTor.Config {
	/// <summary>
	/// Informations sur la machine en cours, lues dans <see cref="Environment"/>.
	/// </summary>
	public sealed class MachineInfo : IMachineInfo {

		public string AllPropertiesMessage {
			get {
				var sb = new StringBuilder();
				sb.AppendLine("Nom de la machine : " + Environment.MachineName);
				sb.AppendLine("Utilisateur : " + Environment.UserName);
				sb.AppendLine("Système d'exploitation : " + Environment.OSVersion);
				sb.AppendLine("Système 64 bits : " + (Environment.Is64BitOperatingSystem ? "Oui" : "Non"));
				sb.AppendLine("Nombre de processeurs : " + Environment.ProcessorCount);
				// Append rather than AppendLine, so the message ends without a trailing line
				// break.
				sb.Append("Version du runtime : " + Environment.Version);
				return sb.ToString();
			}
		}
	}
}
