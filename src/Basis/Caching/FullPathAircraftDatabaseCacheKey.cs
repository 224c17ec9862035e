/*
 * Cache key for one AcType and EngineType pair; ABP's distributed cache keys on ToString, so equal
 * pairs give the same "AcType_EngineType" string and share one entry.
 */
namespace IxbeRio.ScapDrarevex.Basis.Caching;

public class FullPathAircraftDatabaseCacheKey
{
    public AcType AcType { get; set; }

    public EngineType EngineType { get; set; }

    public FullPathAircraftDatabaseCacheKey(AcType acType, EngineType engineType)
    {
        this.AcType = acType;
        this.EngineType = engineType;
    }

    public override string ToString()
    {
        return $"{this.AcType}_{this.EngineType}";
    }
}
