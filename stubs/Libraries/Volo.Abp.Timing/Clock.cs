// Stand-in for ABP's Volo.Abp.Timing package (not served here).
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Timing;

public interface IClock
{
    DateTime Now { get; }
}

public class Clock : IClock, ISingletonDependency
{
    public virtual DateTime Now => DateTime.Now;
}
