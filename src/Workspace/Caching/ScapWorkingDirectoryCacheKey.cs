using IxbeRio.ScapDrarevex.Basis;

namespace IxbeRio.ScapDrarevex.Workspace.Caching;

/// <summary>
/// Cache key for one aircraft and engine pair.
/// </summary>
public class ScapWorkingDirectoryCacheKey
{
    public AcType AcType { get; set; }
    public EngineType EngineType { get; set; }

    public ScapWorkingDirectoryCacheKey(AcType acType, EngineType engineType)
    {
        AcType = acType;
        EngineType = engineType;
    }

    /// <summary>
    /// Cache key text; its format must stay stable.
    /// </summary>
    public override string ToString()
    {
        return $"{AcType}_{EngineType}";
    }
}
