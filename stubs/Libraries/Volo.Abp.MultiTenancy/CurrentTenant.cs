// Stand-in for ABP's Volo.Abp.MultiTenancy packages (not served here): the current tenant of the async flow.
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.MultiTenancy;

public interface IMultiTenant
{
    Guid? TenantId { get; }
}

public interface ICurrentTenant
{
    Guid? Id { get; }

    IDisposable Change(Guid? id, string? name = null);
}

public class CurrentTenant : ICurrentTenant, ISingletonDependency
{
    private static readonly AsyncLocal<Guid?> CurrentId = new();

    public virtual Guid? Id => CurrentId.Value;

    public virtual IDisposable Change(Guid? id, string? name = null)
    {
        var previous = CurrentId.Value;
        CurrentId.Value = id;
        return new DisposeAction(() => CurrentId.Value = previous);
    }
}
