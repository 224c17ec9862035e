// Stand-in for the maker's IxbeRio.EntitySnapshot library: time-anchored snapshots of an entity's values.
using System.Linq.Expressions;
using System.Reflection;
using IxbeRio.EntitySnapshot.Anchoring;
using Volo.Abp.Auditing;
using Volo.Abp.Data;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Services;
using Volo.Abp.Modularity;

namespace IxbeRio.EntitySnapshot
{
    public class EntitySnapshotModule : AbpModule
    {
    }
}

namespace IxbeRio.EntitySnapshot.Anchoring
{
    public interface IHasAnchorTime
    {
        DateTime AnchorTime { get; set; }
    }

    public interface IHasUnAnchorTime
    {
        DateTime? UnAnchorTime { get; set; }
    }

    public interface IHasModifierId
    {
        Guid? ModifierId { get; set; }
    }

    /// <summary>
    /// A copy of an entity's values, valid from AnchorTime until UnAnchorTime (open while null).
    /// </summary>
    public interface IEntitySnapshot : IHasAnchorTime, IHasUnAnchorTime, IHasModifierId
    {
    }

    /// <summary>
    /// Marks the snapshot property that holds the id of the anchored entity.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AnchorEntityForeignKeyAttribute : Attribute
    {
    }
}

namespace IxbeRio.EntitySnapshot.Manager
{
    public interface IAnchorEntitySnapshotManager<TEntity, TKey, TCache>
    {
        /// <summary>
        /// Without a time, the live entity that matches; with one, its state valid at that time. Null when none.
        /// </summary>
        Task<TCache?> GetOrAddAsync(Expression<Func<TEntity, bool>> predicate, DateTime? retrieveTime = null);

        /// <summary>
        /// The open snapshot of the entity, taken from its current values when there is none.
        /// </summary>
        Task<TCache> GetOrAddAsync(TKey id);

        /// <summary>
        /// Closes the open snapshot of the entity at the given time.
        /// </summary>
        Task UnAnchorLatestSnapshotAsync(TKey id, DateTime unAnchorTime);
    }

    public abstract class AnchorEntitySnapshotManagerBase<TEntity, TKey, TSnapshot, TSnapshotKey, TCache> : DomainService,
        IAnchorEntitySnapshotManager<TEntity, TKey, TCache>
        where TEntity : class, IEntity<TKey>
        where TSnapshot : class, IEntity<TSnapshotKey>, IEntitySnapshot
        where TCache : class
    {
        private static readonly PropertyInfo AnchorEntityForeignKey =
            typeof(TSnapshot).GetProperties().Single(p => p.IsDefined(typeof(AnchorEntityForeignKeyAttribute)));

        protected IRepository<TEntity, TKey> EntityRepository => LazyServiceProvider.LazyGetRequiredService<IRepository<TEntity, TKey>>();
        protected IRepository<TSnapshot, TSnapshotKey> SnapshotRepository => LazyServiceProvider.LazyGetRequiredService<IRepository<TSnapshot, TSnapshotKey>>();
        protected IDataFilter DataFilter => LazyServiceProvider.LazyGetRequiredService<IDataFilter>();

        protected abstract TCache MapToCacheItem(TEntity entity);

        protected abstract TCache MapToCacheItem(TSnapshot snapshot);

        protected abstract TSnapshot MapToSnapshot(TEntity entity);

        public virtual async Task<TCache?> GetOrAddAsync(Expression<Func<TEntity, bool>> predicate, DateTime? retrieveTime = null)
        {
            if (!retrieveTime.HasValue)
            {
                var entity = await EntityRepository.FindAsync(predicate);
                return entity == null ? null : MapToCacheItem(entity);
            }

            List<TEntity> entities;
            using (DataFilter.Disable<ISoftDelete>())
            {
                entities = await EntityRepository.GetListAsync(predicate);
            }

            foreach (var entity in entities)
            {
                var snapshot = (await GetSnapshotsAsync(entity.Id)).FirstOrDefault(s =>
                    s.AnchorTime <= retrieveTime && (!s.UnAnchorTime.HasValue || retrieveTime < s.UnAnchorTime));
                if (snapshot != null)
                {
                    return MapToCacheItem(snapshot);
                }

                // Past its last change the live row holds the values, unless it was deleted since.
                if (entity is not ISoftDelete { IsDeleted: true } && GetLastChangeTime(entity) <= retrieveTime)
                {
                    return MapToCacheItem(entity);
                }
            }

            return null;
        }

        public virtual async Task<TCache> GetOrAddAsync(TKey id)
        {
            var snapshot = (await GetSnapshotsAsync(id)).FirstOrDefault(s => !s.UnAnchorTime.HasValue);
            if (snapshot == null)
            {
                var entity = await EntityRepository.GetAsync(id);
                snapshot = MapToSnapshot(entity);
                snapshot.AnchorTime = GetLastChangeTime(entity);
                await SnapshotRepository.InsertAsync(snapshot, true);
            }

            return MapToCacheItem(snapshot);
        }

        public virtual async Task UnAnchorLatestSnapshotAsync(TKey id, DateTime unAnchorTime)
        {
            var snapshot = (await GetSnapshotsAsync(id)).FirstOrDefault(s => !s.UnAnchorTime.HasValue);
            if (snapshot != null)
            {
                snapshot.UnAnchorTime = unAnchorTime;
                await SnapshotRepository.UpdateAsync(snapshot, true);
            }
        }

        protected virtual async Task<List<TSnapshot>> GetSnapshotsAsync(TKey id)
        {
            return (await SnapshotRepository.GetQueryableAsync()).AsEnumerable()
                .Where(s => Equals(AnchorEntityForeignKey.GetValue(s), id))
                .OrderByDescending(s => s.AnchorTime)
                .ToList();
        }

        protected virtual DateTime GetLastChangeTime(TEntity entity)
        {
            return (entity as IHasModificationTime)?.LastModificationTime ?? (entity as IHasCreationTime)?.CreationTime ?? DateTime.MinValue;
        }
    }
}
