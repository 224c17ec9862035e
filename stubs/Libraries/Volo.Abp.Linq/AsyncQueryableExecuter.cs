// Stand-in for ABP's async queryable executer (Volo.Abp.Ddd.Domain, not served here), over in-memory queries.
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Linq;

public interface IAsyncQueryableExecuter
{
    Task<List<T>> ToListAsync<T>(IQueryable<T> queryable, CancellationToken cancellationToken = default);
}

public class AsyncQueryableExecuter : IAsyncQueryableExecuter, ISingletonDependency
{
    public Task<List<T>> ToListAsync<T>(IQueryable<T> queryable, CancellationToken cancellationToken = default)
    {
        return Task.FromResult(queryable.ToList());
    }
}
