// Stand-in for the maker's IxbeRio.ObjectsComparer library; hands on to the ObjectsComparer package.
using System.Linq.Expressions;
using IxbeRio.ObjectsComparer;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Modularity;

namespace IxbeRio.ObjectsComparer
{
    public class ObjectsComparerModule : AbpModule
    {
    }

    /// <summary>
    /// The comparison rules for one type; registered per type by AddObjectsComparer.
    /// </summary>
    public abstract class ObjectsComparerBase<T>
    {
        private global::ObjectsComparer.Comparer<T>? _comparer;

        protected abstract global::ObjectsComparer.Comparer<T> InitializeComparer();

        public virtual bool IsEqual(T x, T y) => (_comparer ??= InitializeComparer()).Compare(x, y);
    }

    public interface IObjectsComparerFactory
    {
        bool IsEqual<T>(T x, T y);
    }

    /// <summary>
    /// Compares with the comparer registered for the type.
    /// </summary>
    public class ObjectsComparerFactory : IObjectsComparerFactory, ISingletonDependency
    {
        private readonly IServiceProvider _serviceProvider;

        public ObjectsComparerFactory(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public bool IsEqual<T>(T x, T y) =>
            _serviceProvider.GetRequiredService<ObjectsComparerBase<T>>().IsEqual(x, y);
    }

    public static class ObjectsComparerServiceCollectionExtensions
    {
        /// <summary>
        /// Registers every comparer class of the module's assembly for the type it compares.
        /// </summary>
        public static IServiceCollection AddObjectsComparer<TModule>(this IServiceCollection services)
        {
            foreach (var type in typeof(TModule).Assembly.GetTypes().Where(t => t is { IsClass: true, IsAbstract: false }))
            {
                for (var baseType = type.BaseType; baseType != null; baseType = baseType.BaseType)
                {
                    if (baseType.IsGenericType && baseType.GetGenericTypeDefinition() == typeof(ObjectsComparerBase<>))
                    {
                        services.AddSingleton(baseType, type);
                    }
                }
            }

            return services;
        }
    }
}

namespace IxbeRio.ObjectsComparer.Extensions
{
    public static class ComparerExtensions
    {
        private static readonly string[] FullAuditedObjectProperties =
            ["CreationTime", "LastModificationTime", "IsDeleted", "DeletionTime"];

        public static global::ObjectsComparer.Comparer<T> IgnoreFullAuditedObjectProperties<T>(this global::ObjectsComparer.Comparer<T> comparer)
        {
            comparer.IgnoreMember(member => FullAuditedObjectProperties.Contains(member.Name));
            return comparer;
        }

        public static global::ObjectsComparer.Comparer<T> IgnoreExtraProperties<T>(this global::ObjectsComparer.Comparer<T> comparer)
        {
            comparer.IgnoreMember(member => member.Name == "ExtraProperties");
            return comparer;
        }

        public static global::ObjectsComparer.Comparer<T> Ignore<T, TMember>(this global::ObjectsComparer.Comparer<T> comparer, Expression<Func<T, TMember>> member)
        {
            var name = ((MemberExpression)member.Body).Member.Name;
            comparer.IgnoreMember(m => m.Name == name);
            return comparer;
        }
    }
}
