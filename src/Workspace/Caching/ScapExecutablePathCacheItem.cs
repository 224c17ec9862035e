/*
 * Cached item that holds one local executable path.
 */
using Volo.Abp.Caching;

namespace IxbeRio.ScapDrarevex.Workspace.Caching;

[CacheName("ScapDrarevex:ScapExecutablePaths")]
public class ScapExecutablePathCacheItem
{
    public string ExecutablePath { get; set; }
}
