// Stand-in for ABP's Volo.Abp.Caching package (not served here): typed caching over Microsoft's distributed cache,
// items stored as JSON under keys made of the cache name, the current tenant and the key.
using System.Reflection;
using System.Text.Json;
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Modularity;
using Volo.Abp.MultiTenancy;

namespace Volo.Abp.Caching;

public class AbpCachingModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddDistributedMemoryCache();
        context.Services.AddSingleton(typeof(IDistributedCache<,>), typeof(DistributedCache<,>));
    }
}

[AttributeUsage(AttributeTargets.Class)]
public class CacheNameAttribute : Attribute
{
    public string Name { get; }

    public CacheNameAttribute(string name)
    {
        Name = name;
    }
}

public interface IDistributedCache<TCacheItem, TCacheKey> where TCacheItem : class
{
    Task<TCacheItem> GetOrAddAsync(TCacheKey key, Func<Task<TCacheItem>> factory, CancellationToken token = default);

    Task RemoveAsync(TCacheKey key, CancellationToken token = default);
}

public class DistributedCache<TCacheItem, TCacheKey> : IDistributedCache<TCacheItem, TCacheKey> where TCacheItem : class
{
    /// <summary>
    /// ABP also strips a trailing "CacheItem" from the full type name, but this stub keeps it.
    /// </summary>
    private static readonly string CacheName = typeof(TCacheItem).GetCustomAttribute<CacheNameAttribute>()?.Name ?? typeof(TCacheItem).FullName!;

    private readonly IDistributedCache _cache;
    private readonly ICurrentTenant _currentTenant;

    public DistributedCache(IDistributedCache cache, ICurrentTenant currentTenant)
    {
        _cache = cache;
        _currentTenant = currentTenant;
    }

    protected virtual string NormalizeKey(TCacheKey key) =>
        $"c:{CacheName},{(_currentTenant.Id.HasValue ? $"t:{_currentTenant.Id},": "")}k:{key}";

    public virtual async Task<TCacheItem> GetOrAddAsync(TCacheKey key, Func<Task<TCacheItem>> factory, CancellationToken token = default)
    {
        var bytes = await _cache.GetAsync(NormalizeKey(key), token);
        if (bytes != null)
        {
            return JsonSerializer.Deserialize<TCacheItem>(bytes)!;
        }

        // A miss takes no lock here, so concurrent callers may each run the factory; ABP's cache
        // serializes them.
        var item = await factory();
        await _cache.SetAsync(NormalizeKey(key), JsonSerializer.SerializeToUtf8Bytes(item),
            new DistributedCacheEntryOptions { SlidingExpiration = TimeSpan.FromMinutes(20) }, token);
        return item;
    }

    public virtual Task RemoveAsync(TCacheKey key, CancellationToken token = default) => _cache.RemoveAsync(NormalizeKey(key), token);
}
