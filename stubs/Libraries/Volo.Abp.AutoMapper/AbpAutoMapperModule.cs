// Stand-in for ABP's Volo.Abp.AutoMapper and Volo.Abp.ObjectMapping packages (not served here); hands on to AutoMapper.
using System.Linq.Expressions;
using AutoMapper;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Volo.Abp.Modularity;
using Volo.Abp.ObjectMapping;

namespace Volo.Abp.AutoMapper
{
    public class AbpAutoMapperModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            context.Services.AddSingleton<IMapper>(serviceProvider =>
            {
                var options = serviceProvider.GetRequiredService<IOptions<AbpAutoMapperOptions>>().Value;
                var configuration = new MapperConfiguration(expression =>
                {
                    foreach (var assembly in options.Assemblies)
                    {
                        expression.AddMaps(assembly);
                    }
                });
                return configuration.CreateMapper(serviceProvider.GetService);
            });
        }
    }

    public class AbpAutoMapperOptions
    {
        public List<System.Reflection.Assembly> Assemblies { get; } = new();

        /// <summary>
        /// Adds every profile of the module's assembly.
        /// </summary>
        public void AddMaps<TModule>(bool validate = false)
        {
            // The validate argument is ignored in this stub and only the assembly is recorded; in
            // ABP, passing true also makes the profiles of that assembly checked by AutoMapper's
            // configuration validation when the mapper is built.
            Assemblies.AddIfNotContains(typeof(TModule).Assembly);
        }
    }

    public static class AbpAutoMapperServiceCollectionExtensions
    {
        public static IServiceCollection AddAutoMapperObjectMapper<TContext>(this IServiceCollection services)
        {
            return services.AddTransient<IObjectMapper<TContext>, AutoMapperObjectMapper<TContext>>();
        }
    }

    public static class AutoMapperExpressionExtensions
    {
        public static IMappingExpression<TSource, TDestination> Ignore<TSource, TDestination, TMember>(
            this IMappingExpression<TSource, TDestination> mappingExpression,
            Expression<Func<TDestination, TMember>> destinationMember)
        {
            return mappingExpression.ForMember(destinationMember, options => options.Ignore());
        }
    }

    public class AutoMapperObjectMapper<TContext> : IObjectMapper<TContext>
    {
        private readonly IMapper _mapper;

        public AutoMapperObjectMapper(IMapper mapper)
        {
            _mapper = mapper;
        }

        public virtual TDestination Map<TSource, TDestination>(TSource source) => _mapper.Map<TSource, TDestination>(source);
    }
}

namespace Volo.Abp.ObjectMapping
{
    public interface IObjectMapper<TContext>
    {
        TDestination Map<TSource, TDestination>(TSource source);
    }
}
