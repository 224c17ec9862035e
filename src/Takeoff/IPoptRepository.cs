/*
 * Declares queries over Popt entities keyed by Guid, extending the ABP generic repository so its
 * standard CRUD members come along. Two custom queries accept the same optional filters, a text
 * string plus one nullable enum per takeoff option, so a count can match a listed page.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using IxbeRio.ScapDrarevex.Scap;
using IxbeRio.ScapDrarevex.Basis;

using Volo.Abp.Domain.Repositories;

namespace IxbeRio.ScapDrarevex.Takeoff;

public interface IPoptRepository : IRepository<Popt, Guid>
{
    /// <summary>
    /// With every argument left at its default, skipCount 0 and maxResultCount int.MaxValue request
    /// results from the first row with no practical cap; sorting is passed as a plain string.
    /// </summary>
    Task<List<Popt>> GetListAsync(
        string filterText = null,
        AcType? acType = null,
        EngineType? engineType = null,
        V1VrChoice? v1VrChoice = null,
        V2VsChoice? v2VsChoice = null,
        RunwayEndScreenHeightInFeet? runwayEndScreenHeightInFeet = null,
        ExtendedSecondSegmentFlag? extendedSecondSegmentFlag = null,
        FixedGrossLevelOffHeightFlag? fixedGrossLevelOffHeightFlag = null,
        SelectedMaxComputationalWeightFlag? selectedMaxComputationalWeightFlag = null,
        ForwardCenterOfGravityPositionLimitFlag? forwardCenterOfGravityPositionLimitFlag = null,
        AlignmentAllowanceLineUpFlag? alignmentAllowanceLineUpFlag = null,
        string sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Takes the same filters as the list query but no sorting or paging, and returns the total as
    /// a long.
    /// </summary>
    Task<long> GetCountAsync(
        string filterText = null,
        AcType? acType = null,
        EngineType? engineType = null,
        V1VrChoice? v1VrChoice = null,
        V2VsChoice? v2VsChoice = null,
        RunwayEndScreenHeightInFeet? runwayEndScreenHeightInFeet = null,
        ExtendedSecondSegmentFlag? extendedSecondSegmentFlag = null,
        FixedGrossLevelOffHeightFlag? fixedGrossLevelOffHeightFlag = null,
        SelectedMaxComputationalWeightFlag? selectedMaxComputationalWeightFlag = null,
        ForwardCenterOfGravityPositionLimitFlag? forwardCenterOfGravityPositionLimitFlag = null,
        AlignmentAllowanceLineUpFlag? alignmentAllowanceLineUpFlag = null,
        CancellationToken cancellationToken = default);
}
