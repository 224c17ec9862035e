using IxbeRio.ScapDrarevex.Basis;

namespace IxbeRio.ScapDrarevex.Workspace.Caching;

/// <summary>
/// Cache key for one aircraft and engine pair.
/// </summary>
public class ScapExecutablePathCacheKey
{
    public AcType AcType { get; set; }
    public EngineType EngineType { get; set; }

    public ScapExecutablePathCacheKey(AcType acType, EngineType engineType)
    {
        AcType = acType;
        EngineType = engineType;
    }

    /// <summary>
    /// The cache uses this text as the key, so its format must stay stable.
    /// </summary>
    public override string ToString()
    {
        return $"{AcType}_{EngineType}";
    }
}
