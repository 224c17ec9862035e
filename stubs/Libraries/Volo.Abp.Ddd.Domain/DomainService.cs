// Stand-in for ABP's Volo.Abp.Ddd.Domain package (not served here): the domain service base.
using Volo.Abp.DependencyInjection;
using Volo.Abp.Guids;
using Volo.Abp.Linq;
using Volo.Abp.Timing;

namespace Volo.Abp.Domain.Services;

public interface IDomainService : ITransientDependency
{
}

/// <summary>
/// LazyServiceProvider is set when the container creates the service (see AbpDddDomainModule).
/// </summary>
public abstract class DomainService : IDomainService
{
    public IAbpLazyServiceProvider LazyServiceProvider { get; set; } = default!;

    protected IClock Clock => LazyServiceProvider.LazyGetRequiredService<IClock>();

    protected IGuidGenerator GuidGenerator => LazyServiceProvider.LazyGetService<IGuidGenerator>(SimpleGuidGenerator.Instance);

    protected IAsyncQueryableExecuter AsyncExecuter => LazyServiceProvider.LazyGetRequiredService<IAsyncQueryableExecuter>();
}
