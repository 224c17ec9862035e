// Stand-in for ABP's Volo.Abp.Data package (not served here): data filters and data seeding.
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Data;

public interface IDataFilter
{
    IDisposable Disable<TFilter>() where TFilter : class;

    bool IsEnabled<TFilter>() where TFilter : class;
}

/// <summary>
/// Filters (such as ISoftDelete) are on unless disabled for the current async flow.
/// </summary>
public class DataFilter : IDataFilter, ISingletonDependency
{
    private readonly AsyncLocal<HashSet<Type>?> _disabled = new();

    public IDisposable Disable<TFilter>() where TFilter : class
    {
        var previous = _disabled.Value;
        _disabled.Value = new HashSet<Type>(previous ?? []) { typeof(TFilter) };
        return new DisposeAction(() => _disabled.Value = previous);
    }

    public bool IsEnabled<TFilter>() where TFilter : class => _disabled.Value?.Contains(typeof(TFilter)) != true;
}

public class DataSeedContext
{
    public Guid? TenantId { get; set; }

    public DataSeedContext(Guid? tenantId = null)
    {
        TenantId = tenantId;
    }
}

public interface IDataSeedContributor
{
    Task SeedAsync(DataSeedContext context);
}

public interface IDataSeeder
{
    Task SeedAsync(DataSeedContext? context = null);
}

/// <summary>
/// Runs every registered contributor, one after another, with the given context.
/// </summary>
public class DataSeeder : IDataSeeder, ITransientDependency
{
    private readonly IEnumerable<IDataSeedContributor> _contributors;

    public DataSeeder(IEnumerable<IDataSeedContributor> contributors)
    {
        _contributors = contributors;
    }

    public virtual async Task SeedAsync(DataSeedContext? context = null)
    {
        foreach (var contributor in _contributors)
        {
            await contributor.SeedAsync(context ?? new DataSeedContext());
        }
    }
}
