namespace GallaTor.UI.Service;
using GallaTor.Extensions;

/// <summary>
/// Service de locator des services de l'application.
/// </summary>
public sealed class ServiceLocator
{
    /// <summary>
    /// Service de locator des services de l'application.
    /// </summary>
    private static ServiceLocator? s_Instance;

    /// <summary>
    /// Dictionnaire de stockage des services de l'application.
    /// </summary>
    private readonly Dictionary<Type, object> _container = new();

    /// <summary>
    /// Evite que le constucteur soit appellé par les assemlées extérieures.
    /// </summary>
    private ServiceLocator()
    {
    }

    /// <summary>
    /// Methode interne pour enregistre un service.
    /// </summary>
    /// <typeparam name="T">Type de l'instance du service.</typeparam>
    /// <param name="element">Instance du service.</param>
    private void InternalRegister<T>(T element)
    {
        // Keyed on the static type T, not the runtime type; registering the same T twice throws,
        // and there is no lock around the dictionary itself.
        this._container.Add(typeof(T), element!);
    }

    /// <summary>
    /// Methode interne pour deregistrer un service.
    /// </summary>
    /// <typeparam name="T">Type de l'instance du service.</typeparam>
    private void InternalUnregister<T>()
    {
        // Unregistering a type that was never registered does nothing.
        if (_container.ContainsKey(typeof(T)))
        {
            _container.Remove(typeof(T));
        }
    }

    /// <summary>
    /// Methode interne pour deregistrer tous les services.
    /// </summary>
    private void InternalUnregisterAll()
    {
        _container.Clear();
    }

    /// <summary>
    /// Methode interne pour obtenir l'instance d'un service.
    /// </summary>
    /// <typeparam name="T">Type de l'instance du service.</typeparam>
    /// <returns>Instance du service.</returns>
    private T InternalRetrieve<T>()
    {
        if (_container.TryGetValue(typeof(T), out var element))
        {
            // Retrieve must use the exact T used in Register; asking for a base type or an
            // interface of it fails.
            return (T)element!;
        }
        else
        {
            // A missing service throws an ArgumentException carrying the type's full name rather
            // than returning a default.
            throw new ArgumentException(
                CB_UI_Service.ServiceLocator_InternalRetrieve_ArgumentException.ToFormatInvariant(typeof(T).FullName));
        }
    }

    /// <summary>
    /// Methode interne pour obtenir l'instance d'un service.
    /// </summary>
    private int InternalServiceCount { get => _container.Count; }

    /// <summary>
    /// Instance du service locator.
    /// </summary>
    private static ServiceLocator Instance
    {
        get
        {
            // The lock only guards creating the single instance; later reads and writes to the
            // container are not synchronised.
            lock (s_Mylock)
            {
                s_Instance ??= new ServiceLocator();
                return s_Instance;
            }
        }
    }

    /// <summary>
    /// Clé pour le getter de l'instance unique du service locator.
    /// </summary>
    private static readonly object s_Mylock = new();

    /// <summary>
    /// Enregistre un service.
    /// </summary>
    /// <typeparam name="T">Type de l'instance du service.</typeparam>
    /// <param name="element">Instance du service.</param>
    public static void Register<T>(T element)
    {
        Instance.InternalRegister(element);
    }

    /// <summary>
    /// Desenregistre un service.
    /// </summary>
    /// <typeparam name="T">Type de l'instance du service.</typeparam>
    public static void Unregister<T>()
    {
        Instance.InternalUnregister<T>();
    }

    /// <summary>
    /// Desenregistre tous les services.
    /// </summary>
    public static void UnregisterAll()
    {
        Instance.InternalUnregisterAll();
    }

    /// <summary>
    /// Obtenir l'instance d'un service.
    /// </summary>
    /// <typeparam name="T">Type de l'instance du service.</typeparam>
    /// <returns>Instance du service.</returns>
    public static T Retrieve<T>()
    {
        return Instance.InternalRetrieve<T>();
    }

    /// <summary>
    /// Obtenir le nombre de services enregistrés.
    /// </summary>
    public static int ServiceCount { get => Instance.InternalServiceCount; }
}
