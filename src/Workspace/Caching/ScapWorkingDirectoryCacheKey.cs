using System;
using IxbeRio.ScapDrarevex.Basis;

namespace IxbeRio.ScapDrarevex.Workspace.Caching;

/// <summary>
/// Cache key for one aircraft and engine pair of one user; the cache adds the tenant.
/// </summary>
public class ScapWorkingDirectoryCacheKey
{
    public AcType AcType { get; set; }
    public EngineType EngineType { get; set; }
    public Guid? UserId { get; set; }

    public ScapWorkingDirectoryCacheKey(AcType acType, EngineType engineType, Guid? userId)
    {
        AcType = acType;
        EngineType = engineType;
        UserId = userId;
    }

    /// <summary>
    /// Cache key text; its format must stay stable.
    /// </summary>
    public override string ToString()
    {
        return $"{AcType}_{EngineType}_{UserId:N}";
    }
}
