// Stand-in for the framework's dependency-injection container: singletons built by constructor injection,
// Factory<T> and presenters resolved lazily, each class registered by itself and by its abstractions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Framework.Infraestrutura.DependencyInversion
{
    public sealed class ContainerRegistration
    {
        private ContainerRegistration(Type implementation, object instance, IReadOnlyList<Type> services)
        {
            Implementation = implementation;
            Instance = instance;
            Services = services;
        }

        public Type Implementation { get; }

        public object Instance { get; }

        public IReadOnlyList<Type> Services { get; }

        public static ContainerRegistration Singleton(Type implementation) => new ContainerRegistration(implementation, null, new[] { implementation });

        public static ContainerRegistration ForInstance<T>(T instance) => new ContainerRegistration(instance.GetType(), instance, new[] { typeof(T), instance.GetType() }.Distinct().ToArray());

        internal ContainerRegistration WithServices(IEnumerable<Type> services) => new ContainerRegistration(Implementation, Instance, Services.Concat(services).Distinct().ToArray());
    }

    public abstract class ContainerBuilder
    {
        public abstract IReadOnlyList<ContainerRegistration> Registrations { get; }

        public Container Build() => new Container(Registrations);
    }

    public class ImmutableContainerBuilder : ContainerBuilder
    {
        private readonly IReadOnlyList<ContainerRegistration> registrations;

        public ImmutableContainerBuilder(IEnumerable<ContainerBuilder> builders)
        {
            registrations = builders.SelectMany(b => b.Registrations).ToList();
        }

        public ImmutableContainerBuilder(IEnumerable<ContainerRegistration> registrations)
        {
            this.registrations = registrations.ToList();
        }

        public override IReadOnlyList<ContainerRegistration> Registrations => registrations;

        protected static ContainerRegistration CreateSingleton<T>() => ContainerRegistration.Singleton(typeof(T));
    }

    public sealed class Container : IServiceProvider
    {
        private readonly List<ContainerRegistration> registrations;
        private readonly Dictionary<ContainerRegistration, object> instances = new Dictionary<ContainerRegistration, object>();
        private readonly HashSet<ContainerRegistration> building = new HashSet<ContainerRegistration>();

        public Container(IEnumerable<ContainerRegistration> registrations)
        {
            this.registrations = registrations.ToList();
            this.registrations.Add(ContainerRegistration.ForInstance(this));
        }

        public T Resolve<T>() => (T)Resolve(typeof(T));

        public object GetService(Type serviceType) => Resolve(serviceType);

        public object Resolve(Type type)
        {
            lock (instances)
            {
                var candidates = registrations.Where(r => r.Services.Contains(type)).ToList();
                if (candidates.Count > 0)
                {
                    // Of several implementations, the one already in use; else the last registered.
                    var registration = candidates.LastOrDefault(instances.ContainsKey) ?? candidates.Last();
                    return Instance(registration);
                }

                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Factory<>))
                {
                    var target = type.GetGenericArguments()[0];
                    var create = typeof(Container).GetMethod(nameof(Resolve), Type.EmptyTypes).MakeGenericMethod(target);
                    var func = Delegate.CreateDelegate(typeof(Func<>).MakeGenericType(target), this, create);
                    return Activator.CreateInstance(type, func);
                }

                if (IsPresenter(type) && !type.IsAbstract)
                    return Construct(type);

                throw new InvalidOperationException($"Nothing is registered for {type}");
            }
        }

        private static bool IsPresenter(Type type)
        {
            for (var t = type; t != null; t = t.BaseType)
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(PresenterBase<,,>))
                    return true;
            return false;
        }

        private object Instance(ContainerRegistration registration)
        {
            if (registration.Instance != null)
                return registration.Instance;
            if (instances.TryGetValue(registration, out var instance))
                return instance;
            if (!building.Add(registration))
                throw new InvalidOperationException($"Circular dependency on {registration.Implementation}");
            try
            {
                instance = Construct(registration.Implementation);
                instances[registration] = instance;
                return instance;
            }
            finally
            {
                building.Remove(registration);
            }
        }

        private object Construct(Type type)
        {
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            var arguments = constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray();
            try
            {
                return constructor.Invoke(arguments);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                throw e.InnerException;
            }
        }
    }
}

namespace Solribex.Infraestrutura.Dependency
{
    using Solribex.Framework.Infraestrutura.DependencyInversion;

    public static class ContainerRegistrationExtensions
    {
        /// <summary>Registers each class also by its base classes and interfaces.</summary>
        public static IEnumerable<ContainerRegistration> WithAbstractions(this IEnumerable<ContainerRegistration> registrations)
        {
            foreach (var registration in registrations)
            {
                var abstractions = new List<Type>(registration.Implementation.GetInterfaces());
                for (var t = registration.Implementation.BaseType; t != null && t != typeof(object); t = t.BaseType)
                    abstractions.Add(t);
                yield return registration.WithServices(abstractions);
            }
        }
    }
}
