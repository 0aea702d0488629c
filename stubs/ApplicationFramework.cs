// Stand-in for the host CAD application's add-in framework: the add-in contracts and the host's
// dependency resolver, which the real host provides when it loads an add-in.
namespace Aveva.ApplicationFramework
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// An add-in that the host loads.
    /// </summary>
    public interface IAddin
    {
        string Name { get; }

        string Description { get; }

        void Start(ServiceManager serviceManager);

        void Stop();
    }

    /// <summary>
    /// An add-in that the host starts with its dependency resolver.
    /// </summary>
    public interface IAddinInjected
    {
        void Start(IDependencyResolver resolver);
    }

    /// <summary>
    /// The host's service manager.
    /// </summary>
    public class ServiceManager
    {
    }

    /// <summary>
    /// The resolver that the host hands to an add-in.
    /// </summary>
    public interface IDependencyResolver
    {
    }

    /// <summary>
    /// The host's resolver: it returns what the host registered for a type.
    /// </summary>
    public class DependencyResolver : IDependencyResolver
    {
        private static readonly Dictionary<Type, object> Implementations = new Dictionary<Type, object>();

        /// <summary>
        /// Registers the implementation of T; null removes it.
        /// </summary>
        public static void Register<T>(T implementation)
        {
            Implementations[typeof(T)] = implementation;
        }

        /// <summary>
        /// Gets what the host registered for T, or null where nothing is.
        /// </summary>
        public static T GetImplementationOf<T>()
        {
            object implementation;
            return Implementations.TryGetValue(typeof(T), out implementation) ? (T)implementation : default(T);
        }
    }
}
