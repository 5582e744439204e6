namespace GallaTor.Objets.Core
{
	/// <summary>
	/// Interface pour marquer une classe qui est capable de se cloner lui-même.
	/// </summary>
	/// <typeparam name="T">repete le nom de l'objet sur lequel on met l'interface lui-même
	/// ex. : class EntityObject : ICopyable&lt;EntityObject&gt;
	///
	/// C'est nécessaire sinon C# prend bien l'interface Copy() pour la classe de base, mais
	/// il ne polymorphe pas le retour de la méthode.
	///
	/// Comme c'est une méthode en C#, on ne peut pas faire covariance de type de retour de la
	/// méthode seulement pour une classe dérivée, alors que un push écrit en C++ accepte cela
	/// par défaut ...
	///</typeparam>
	public interface ICopyable<T> where T : SerializableObject
	{
		/// <summary>
		/// Méthode ordinaire pour effectuer la copie complète du type.
		/// </summary>
		/// <returns>Une copie de l'objet.</returns>
		T Copy ();
	}
}
