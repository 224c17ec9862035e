/*
 * Declares the domain-service snapshot manager for Popt entities keyed by Guid, yielding
 * PoptCacheItem.
 */
using System;
using IxbeRio.EntitySnapshot.Manager;
using IxbeRio.ScapDrarevex.Takeoff.Caching;
using Volo.Abp.Domain.Services;

namespace IxbeRio.ScapDrarevex.Takeoff.Managers;

public interface IPoptSnapshotManager : IAnchorEntitySnapshotManager<Popt, Guid, PoptCacheItem>, IDomainService
{
}
