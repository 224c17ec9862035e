/*
 * Lists and counts takeoff program option records (Popt) held in an in-memory repository, selected
 * by aircraft and engine type plus speed-choice and flag enums. GetListAsync and GetCountAsync run
 * the same ApplyFilter, so a count matches the list before its Dynamic LINQ ordering and paging.
 * Filters are exact enum matches joined with AND, and null arguments are skipped. Because several
 * flag enums give two names to one number, filtering by either name selects the same records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading;
using System.Threading.Tasks;
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapDrarevex.Scap;
using IxbeRio.ScapDrarevex.Takeoff;
using Volo.Abp.Domain.Repositories;

namespace IxbeRio.ScapDrarevex.Repositories;

/// <summary>
/// Popt has no text field, so filterText is accepted and not applied.
/// </summary>
public class PoptRepository : InMemoryRepository<Popt, Guid>, IPoptRepository
{
    public PoptRepository(IServiceProvider serviceProvider) : base(serviceProvider)
    {
    }

    /// <summary>
    /// By default this returns every Popt record, newest CreationTime first.
    /// </summary>
    public virtual async Task<List<Popt>> GetListAsync(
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
        CancellationToken cancellationToken = default)
    {
        // filterText is left out. The remaining arguments follow ApplyFilter's parameter order,
        // which GetCountAsync repeats, so the two calls must change together.
        var query = ApplyFilter(await GetQueryableAsync().ConfigureAwait(false), acType, engineType, v1VrChoice, v2VsChoice,
            runwayEndScreenHeightInFeet, extendedSecondSegmentFlag, fixedGrossLevelOffHeightFlag, selectedMaxComputationalWeightFlag,
            forwardCenterOfGravityPositionLimitFlag, alignmentAllowanceLineUpFlag);
        // Custom sorting goes through Dynamic LINQ and must name Popt properties, such as
        // "V1VrChoice, RunwayEndScreenHeightInFeet".
        query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? "CreationTime desc" : sorting);
        // Paging is applied after sorting, so skipCount 0 with maxResultCount 1 returns the first
        // record in sort order.
        return query.PageBy(skipCount, maxResultCount).ToList();
    }

    /// <summary>
    /// Counts the same match set the list would page through, using the same arguments minus
    /// sorting and paging.
    /// </summary>
    public virtual async Task<long> GetCountAsync(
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
        CancellationToken cancellationToken = default)
    {
        // Runs the same filter chain as the list, then LongCount.
        return ApplyFilter(await GetQueryableAsync().ConfigureAwait(false), acType, engineType, v1VrChoice, v2VsChoice,
            runwayEndScreenHeightInFeet, extendedSecondSegmentFlag, fixedGrossLevelOffHeightFlag, selectedMaxComputationalWeightFlag,
            forwardCenterOfGravityPositionLimitFlag, alignmentAllowanceLineUpFlag).LongCount();
    }

    protected virtual IQueryable<Popt> ApplyFilter(
        IQueryable<Popt> query,
        AcType? acType,
        EngineType? engineType,
        V1VrChoice? v1VrChoice,
        V2VsChoice? v2VsChoice,
        RunwayEndScreenHeightInFeet? runwayEndScreenHeightInFeet,
        ExtendedSecondSegmentFlag? extendedSecondSegmentFlag,
        FixedGrossLevelOffHeightFlag? fixedGrossLevelOffHeightFlag,
        SelectedMaxComputationalWeightFlag? selectedMaxComputationalWeightFlag,
        ForwardCenterOfGravityPositionLimitFlag? forwardCenterOfGravityPositionLimitFlag,
        AlignmentAllowanceLineUpFlag? alignmentAllowanceLineUpFlag)
    {
        // Filters compare numeric enum values, so aliases collapse. fixedGrossLevelOffHeightFlag
        // NotConcerned and Max are both 0 and select the same rows.
        // selectedMaxComputationalWeightFlag Configured and MTOW are both 1, and
        // alignmentAllowanceLineUpFlag Cancel and NotUsed are both 0. For example, acType
        // B737Xwb_800 with v2VsChoice Both keeps only that type's rows whose V2VsChoice is 2.
        return query
            .WhereIf(acType.HasValue, e => e.AcType == acType)
            .WhereIf(engineType.HasValue, e => e.EngineType == engineType)
            .WhereIf(v1VrChoice.HasValue, e => e.V1VrChoice == v1VrChoice)
            .WhereIf(v2VsChoice.HasValue, e => e.V2VsChoice == v2VsChoice)
            .WhereIf(runwayEndScreenHeightInFeet.HasValue, e => e.RunwayEndScreenHeightInFeet == runwayEndScreenHeightInFeet)
            .WhereIf(extendedSecondSegmentFlag.HasValue, e => e.ExtendedSecondSegmentFlag == extendedSecondSegmentFlag)
            .WhereIf(fixedGrossLevelOffHeightFlag.HasValue, e => e.FixedGrossLevelOffHeightFlag == fixedGrossLevelOffHeightFlag)
            .WhereIf(selectedMaxComputationalWeightFlag.HasValue, e => e.SelectedMaxComputationalWeightFlag == selectedMaxComputationalWeightFlag)
            .WhereIf(forwardCenterOfGravityPositionLimitFlag.HasValue, e => e.ForwardCenterOfGravityPositionLimitFlag == forwardCenterOfGravityPositionLimitFlag)
            .WhereIf(alignmentAllowanceLineUpFlag.HasValue, e => e.AlignmentAllowanceLineUpFlag == alignmentAllowanceLineUpFlag);
    }
}
