/*
 * Snapshot-manager contract for Poptl entities keyed by Guid and cached as PoptlCacheItem, marked
 * as an ABP domain service, with no members of its own.
 */
using System;
using IxbeRio.EntitySnapshot.Manager;
using IxbeRio.ScapDrarevex.Landing.Caching;
using Volo.Abp.Domain.Services;

namespace IxbeRio.ScapDrarevex.Landing.Managers;

public interface IPoptlSnapshotManager : IAnchorEntitySnapshotManager<Poptl, Guid, PoptlCacheItem>, IDomainService
{
}
