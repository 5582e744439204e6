using System.Reflection;

namespace GallaTor.Core {

	/// <summary>
	/// Comparaison d'objets par la valeur de leurs propriétés.
	/// </summary>
	public static class ObjectComparer {

		/// <summary>
		/// Deux objets du même type sont égaux quand chacune de leurs propriétés publiques lisibles
		/// est égale (Equals) ; deux références nulles sont égales.
		/// </summary>
		public static bool ValueEquals (object? a, object? b) {
			if (a == null || b == null) {
				return a == null && b == null;
			}
			if (a.GetType() != b.GetType()) {
				return false;
			}
			foreach (PropertyInfo pi in a.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)) {
				if (pi.CanRead && pi.GetIndexParameters().Length == 0 && !Equals(pi.GetValue(a), pi.GetValue(b))) {
					return false;
				}
			}
			return true;
		}
	}
}
