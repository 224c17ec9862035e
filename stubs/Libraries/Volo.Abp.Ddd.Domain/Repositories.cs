// Stand-in for ABP's Volo.Abp.Ddd.Domain repositories (not served here), with one in-memory store for the application.
using System.Collections.Concurrent;
using System.Linq.Expressions;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Auditing;
using Volo.Abp.Data;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;
using Volo.Abp.Timing;

namespace Volo.Abp.Domain.Repositories;

public interface IRepository
{
}

public interface IRepository<TEntity, TKey> : IRepository where TEntity : class, IEntity<TKey>
{
    Task<IQueryable<TEntity>> GetQueryableAsync();

    Task<TEntity> InsertAsync(TEntity entity, bool autoSave = false, CancellationToken cancellationToken = default);

    Task<TEntity> UpdateAsync(TEntity entity, bool autoSave = false, CancellationToken cancellationToken = default);

    Task UpdateManyAsync(IEnumerable<TEntity> entities, bool autoSave = false, CancellationToken cancellationToken = default);

    Task DeleteAsync(TEntity entity, bool autoSave = false, CancellationToken cancellationToken = default);

    Task<TEntity> GetAsync(TKey id, bool includeDetails = true, CancellationToken cancellationToken = default);

    Task<TEntity?> FindAsync(TKey id, bool includeDetails = true, CancellationToken cancellationToken = default);

    Task<TEntity?> FindAsync(Expression<Func<TEntity, bool>> predicate, bool includeDetails = true, CancellationToken cancellationToken = default);

    Task<List<TEntity>> GetListAsync(Expression<Func<TEntity, bool>> predicate, bool includeDetails = false, CancellationToken cancellationToken = default);

    Task<bool> AnyAsync(CancellationToken cancellationToken = default);

    Task<bool> AnyAsync(Expression<Func<TEntity, bool>> predicate, CancellationToken cancellationToken = default);
}

/// <summary>
/// The rows of every entity type, shared by all repositories of the application.
/// </summary>
public class InMemoryDataStore : ISingletonDependency
{
    private readonly ConcurrentDictionary<Type, object> _tables = new();

    public ConcurrentDictionary<TKey, TEntity> Table<TEntity, TKey>() where TKey : notnull =>
        (ConcurrentDictionary<TKey, TEntity>)_tables.GetOrAdd(typeof(TEntity), _ => new ConcurrentDictionary<TKey, TEntity>());
}

/// <summary>
/// Stamps the audit properties and the current tenant on write, soft-deletes ISoftDelete entities, and reads only
/// the current tenant's rows that are not soft-deleted (unless the ISoftDelete filter is disabled).
/// </summary>
public class InMemoryRepository<TEntity, TKey> : IRepository<TEntity, TKey>, ITransientDependency
    where TEntity : class, IEntity<TKey>
    where TKey : notnull
{
    protected IServiceProvider ServiceProvider { get; }
    protected ConcurrentDictionary<TKey, TEntity> Table => ServiceProvider.GetRequiredService<InMemoryDataStore>().Table<TEntity, TKey>();
    protected IClock Clock => ServiceProvider.GetRequiredService<IClock>();
    protected ICurrentTenant CurrentTenant => ServiceProvider.GetRequiredService<ICurrentTenant>();
    protected IDataFilter DataFilter => ServiceProvider.GetRequiredService<IDataFilter>();

    public InMemoryRepository(IServiceProvider serviceProvider)
    {
        ServiceProvider = serviceProvider;
    }

    public virtual Task<IQueryable<TEntity>> GetQueryableAsync()
    {
        var tenantId = CurrentTenant.Id;
        var softDeleteFilter = DataFilter.IsEnabled<ISoftDelete>();
        // The rows are copied into a list at this call, so the query sees no later writes, unlike
        // ABP's EF Core repository, whose IQueryable runs against the database when enumerated;
        // the tenant filter also cannot be switched off through IDataFilter as it can in ABP.
        return Task.FromResult(Table.Values
            .Where(e => e is not IMultiTenant multiTenant || multiTenant.TenantId == tenantId)
            .Where(e => !softDeleteFilter || e is not ISoftDelete { IsDeleted: true })
            .ToList()
            .AsQueryable());
    }

    public virtual Task<TEntity> InsertAsync(TEntity entity, bool autoSave = false, CancellationToken cancellationToken = default)
    {
        if (entity is IHasCreationTime hasCreationTime)
        {
            hasCreationTime.CreationTime = Clock.Now;
        }

        if (entity is IMultiTenant && CurrentTenant.Id.HasValue)
        {
            ObjectHelper.TrySetProperty((IMultiTenant)entity, x => x.TenantId, () => CurrentTenant.Id);
        }

        // A row with the same key is replaced without error, and no id is generated for an empty
        // Guid, whereas ABP's EF Core repository sets missing Guid ids and the database rejects
        // duplicate keys.
        Table[entity.Id] = entity;
        return Task.FromResult(entity);
    }

    public virtual Task<TEntity> UpdateAsync(TEntity entity, bool autoSave = false, CancellationToken cancellationToken = default)
    {
        if (entity is IHasModificationTime hasModificationTime)
        {
            hasModificationTime.LastModificationTime = Clock.Now;
        }

        // The concurrency stamp is neither checked nor renewed, unlike ABP, which throws
        // AbpDbConcurrencyException on a stale stamp.
        Table[entity.Id] = entity;
        return Task.FromResult(entity);
    }

    public virtual async Task UpdateManyAsync(IEnumerable<TEntity> entities, bool autoSave = false, CancellationToken cancellationToken = default)
    {
        foreach (var entity in entities)
        {
            await UpdateAsync(entity, autoSave, cancellationToken);
        }
    }

    public virtual Task DeleteAsync(TEntity entity, bool autoSave = false, CancellationToken cancellationToken = default)
    {
        if (entity is not ISoftDelete softDelete)
        {
            Table.TryRemove(entity.Id, out _);
            return Task.CompletedTask;
        }

        ObjectHelper.TrySetProperty(softDelete, x => x.IsDeleted, () => true);
        if (entity is IHasDeletionTime hasDeletionTime)
        {
            hasDeletionTime.DeletionTime = Clock.Now;
        }

        return Task.CompletedTask;
    }

    public virtual async Task<TEntity> GetAsync(TKey id, bool includeDetails = true, CancellationToken cancellationToken = default)
    {
        return await FindAsync(id, includeDetails, cancellationToken) ?? throw new EntityNotFoundException(typeof(TEntity), id);
    }

    public virtual Task<TEntity?> FindAsync(TKey id, bool includeDetails = true, CancellationToken cancellationToken = default)
    {
        return FindAsync(e => e.Id.Equals(id), includeDetails, cancellationToken);
    }

    public virtual async Task<TEntity?> FindAsync(Expression<Func<TEntity, bool>> predicate, bool includeDetails = true, CancellationToken cancellationToken = default)
    {
        return (await GetQueryableAsync()).FirstOrDefault(predicate);
    }

    public virtual async Task<List<TEntity>> GetListAsync(Expression<Func<TEntity, bool>> predicate, bool includeDetails = false, CancellationToken cancellationToken = default)
    {
        return (await GetQueryableAsync()).Where(predicate).ToList();
    }

    public virtual async Task<bool> AnyAsync(CancellationToken cancellationToken = default)
    {
        return (await GetQueryableAsync()).Any();
    }

    public virtual async Task<bool> AnyAsync(Expression<Func<TEntity, bool>> predicate, CancellationToken cancellationToken = default)
    {
        return (await GetQueryableAsync()).Any(predicate);
    }
}
