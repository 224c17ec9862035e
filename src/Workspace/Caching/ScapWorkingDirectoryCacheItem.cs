/*
 * Cached item that holds one local working folder path.
 */
using Volo.Abp.Caching;

namespace IxbeRio.ScapDrarevex.Workspace.Caching;

[CacheName("ScapDrarevex:ScapWorkingDirectories")]
public class ScapWorkingDirectoryCacheItem
{
    public string WorkingDirectory { get; set; }
}
