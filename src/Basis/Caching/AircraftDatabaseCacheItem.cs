/*
 * Cached state of one type pair, kept in the named ABP cache, holding its enabled flag and the
 * local full paths of its files.
 */
using Volo.Abp.Caching;

namespace IxbeRio.ScapDrarevex.Basis.Caching;

[CacheName("ScapDrarevex:FullPathAircraftDatabases")]
public class AircraftDatabaseCacheItem
{
    public AcType AcType { get; set; }

    public EngineType EngineType { get; set; }

    public bool IsEnabled { get; set; }

    public string ExecutableFile { get; set; }

    public string EncodeZipFile { get; set; }
}
