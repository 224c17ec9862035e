// Stand-in for ABP's Volo.Abp.Ddd.Domain module (not served here).
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Modularity;

namespace Volo.Abp.Domain;

public class AbpDddDomainModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddTransient(typeof(IRepository<,>), typeof(InMemoryRepository<,>));
    }

    /// <summary>
    /// ABP sets the settable LazyServiceProvider property through Autofac, which is not here: every registered
    /// class that has one gets its value when the container creates it.
    /// </summary>
    public override void PostConfigureServices(ServiceConfigurationContext context)
    {
        var services = context.Services;
        for (var i = 0; i < services.Count; i++)
        {
            var descriptor = services[i];
            var implementationType = descriptor.IsKeyedService ? null : descriptor.ImplementationType;
            var property = implementationType?.GetProperty("LazyServiceProvider", BindingFlags.Public | BindingFlags.Instance);
            if (implementationType == null || implementationType.IsGenericTypeDefinition || property?.CanWrite != true)
            {
                continue;
            }

            services[i] = ServiceDescriptor.Describe(descriptor.ServiceType, serviceProvider =>
            {
                var instance = ActivatorUtilities.CreateInstance(serviceProvider, implementationType);
                property.SetValue(instance, serviceProvider.GetRequiredService<IAbpLazyServiceProvider>());
                return instance;
            }, descriptor.Lifetime);
        }
    }
}
