/*
 * Lists and counts landing program option records (Poptl) held in an in-memory repository,
 * selected by aircraft and engine type plus four flag enums. GetListAsync and GetCountAsync both
 * use ApplyFilter, so the count equals the rows the list finds before its Dynamic LINQ sort and
 * skip-and-take paging. Each non-null argument requires an exact match, and null leaves that flag
 * open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading;
using System.Threading.Tasks;
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapDrarevex.Landing;
using IxbeRio.ScapDrarevex.Scap;
using Volo.Abp.Domain.Repositories;

namespace IxbeRio.ScapDrarevex.Repositories;

/// <summary>
/// Poptl has no text field, so filterText is accepted and not applied.
/// </summary>
public class PoptlRepository : InMemoryRepository<Poptl, Guid>, IPoptlRepository
{
    public PoptlRepository(IServiceProvider serviceProvider) : base(serviceProvider)
    {
    }

    /// <summary>
    /// The defaults return all Poptl rows, newest CreationTime first.
    /// </summary>
    public virtual async Task<List<Poptl>> GetListAsync(
        string? filterText = null,
        AcType? acType = null,
        EngineType? engineType = null,
        SelectedMaxComputationalWeightFlag? selectedMaxComputationalWeightFlag = null,
        ForwardCenterOfGravityPositionLimitFlag? forwardCenterOfGravityPositionLimitFlag = null,
        ApproachClimbSpeedFlag? approachClimbSpeedFlag = null,
        LandingClimbSpeedFlag? landingClimbSpeedFlag = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default)
    {
        // filterText is not used, and the flag arguments go to ApplyFilter in its declared order.
        var query = ApplyFilter(await GetQueryableAsync().ConfigureAwait(false), acType, engineType, selectedMaxComputationalWeightFlag,
            forwardCenterOfGravityPositionLimitFlag, approachClimbSpeedFlag, landingClimbSpeedFlag);
        // Sorting text must be Dynamic LINQ over Poptl properties, such as "ApproachClimbSpeedFlag
        // desc".
        query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? "CreationTime desc" : sorting);
        // PageBy skips and then takes, so skipCount 5 and maxResultCount 5 give the sixth to tenth
        // rows.
        return query.PageBy(skipCount, maxResultCount).ToList();
    }

    /// <summary>
    /// Same filters as GetListAsync with no sort or paging, for totals.
    /// </summary>
    public virtual async Task<long> GetCountAsync(
        string? filterText = null,
        AcType? acType = null,
        EngineType? engineType = null,
        SelectedMaxComputationalWeightFlag? selectedMaxComputationalWeightFlag = null,
        ForwardCenterOfGravityPositionLimitFlag? forwardCenterOfGravityPositionLimitFlag = null,
        ApproachClimbSpeedFlag? approachClimbSpeedFlag = null,
        LandingClimbSpeedFlag? landingClimbSpeedFlag = null,
        CancellationToken cancellationToken = default)
    {
        // Reuses the list's filter chain before counting.
        return ApplyFilter(await GetQueryableAsync().ConfigureAwait(false), acType, engineType, selectedMaxComputationalWeightFlag,
            forwardCenterOfGravityPositionLimitFlag, approachClimbSpeedFlag, landingClimbSpeedFlag).LongCount();
    }

    protected virtual IQueryable<Poptl> ApplyFilter(
        IQueryable<Poptl> query,
        AcType? acType,
        EngineType? engineType,
        SelectedMaxComputationalWeightFlag? selectedMaxComputationalWeightFlag,
        ForwardCenterOfGravityPositionLimitFlag? forwardCenterOfGravityPositionLimitFlag,
        ApproachClimbSpeedFlag? approachClimbSpeedFlag,
        LandingClimbSpeedFlag? landingClimbSpeedFlag)
    {
        // Filters compare enum numbers, so selectedMaxComputationalWeightFlag
        // FromTheAcftAsDesigned selects the same rows as FRAME (both 0), and
        // forwardCenterOfGravityPositionLimitFlag FromTheAcftAsDesigned matches NotUsed.
        // ApproachClimbSpeedFlag and LandingClimbSpeedFlag are separate enums with matching
        // members, so each filter only checks its own property.
        return query
            .WhereIf(acType.HasValue, e => e.AcType == acType)
            .WhereIf(engineType.HasValue, e => e.EngineType == engineType)
            .WhereIf(selectedMaxComputationalWeightFlag.HasValue, e => e.SelectedMaxComputationalWeightFlag == selectedMaxComputationalWeightFlag)
            .WhereIf(forwardCenterOfGravityPositionLimitFlag.HasValue, e => e.ForwardCenterOfGravityPositionLimitFlag == forwardCenterOfGravityPositionLimitFlag)
            .WhereIf(approachClimbSpeedFlag.HasValue, e => e.ApproachClimbSpeedFlag == approachClimbSpeedFlag)
            .WhereIf(landingClimbSpeedFlag.HasValue, e => e.LandingClimbSpeedFlag == landingClimbSpeedFlag);
    }
}
