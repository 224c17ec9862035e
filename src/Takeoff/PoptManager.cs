/*
 * Coordinates creating, reading, updating and deleting Popt records and keeps snapshots of them in
 * step with the writes. Reads go through the snapshot manager with an optional point in time, not
 * through the repository. Creation refuses a second record for the same aircraft and engine type,
 * saves at once, then calls the snapshot manager with the new id. Updates and deletes bracket
 * their save with two snapshot calls: GetOrAddAsync before the change, and
 * UnAnchorLatestSnapshotAsync afterwards with the modification or deletion time that saving
 * produced. Updates that change nothing return early, without saving or making either snapshot
 * call.
 */
using Microsoft.Extensions.Localization;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using IxbeRio.ObjectsComparer;
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapDrarevex.Localization;
using IxbeRio.ScapDrarevex.Scap;
using IxbeRio.ScapDrarevex.Takeoff.Caching;
using IxbeRio.ScapDrarevex.Takeoff.Managers;
using Volo.Abp;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Services;
using Volo.Abp.DependencyInjection;

namespace IxbeRio.ScapDrarevex.Takeoff;

/// <summary>
/// 业务逻辑层
/// </summary>
public class PoptManager : DomainService, IPoptManager
{
    /// <summary>
    /// Services are resolved through LazyServiceProvider on first use, so the class needs no
    /// constructor injection and any method can read these properties.
    /// </summary>
    protected IStringLocalizer<ScapDrarevexResource> L => LazyServiceProvider.LazyGetRequiredService<IStringLocalizer<ScapDrarevexResource>>();
    protected IObjectsComparerFactory ComparerFactory => LazyServiceProvider.LazyGetRequiredService<IObjectsComparerFactory>();
    protected IPoptRepository PoptRepository => LazyServiceProvider.LazyGetRequiredService<IPoptRepository>();
    
    /// <summary>
    /// The predicate matches on the aircraft and engine type pair, and retrieveTime is passed
    /// through unchanged. Which snapshot is returned for a given time is decided by the snapshot
    /// manager.
    /// </summary>
    public async Task<PoptCacheItem> GetPoptAsync(AcType acType, EngineType engineType, DateTime? retrieveTime = null)
    {
        return await PoptSnapshotManager.GetOrAddAsync(x => x.AcType == acType && x.EngineType == engineType, retrieveTime).ConfigureAwait(false);
    }

    protected IPoptSnapshotManager PoptSnapshotManager => LazyServiceProvider.LazyGetRequiredService<IPoptSnapshotManager>();

    public async Task<Popt> CreateAsync(
        AcType acType,
        EngineType engineType,
        V1VrChoice v1VrChoice,
        V2VsChoice v2VsChoice,
        RunwayEndScreenHeightInFeet runwayEndScreenHeightInFeet,
        ExtendedSecondSegmentFlag extendedSecondSegmentFlag,
        double alignmentAllowanceForToraTodaInMeters,
        double alignmentAllowanceForAsdaInMeters,
        FixedGrossLevelOffHeightFlag fixedGrossLevelOffHeightFlag,
        SelectedMaxComputationalWeightFlag selectedMaxComputationalWeightFlag,
        double selectedMaxComputationalWeightInKilograms,
        double togaTimeLimitInMinutes,
        ForwardCenterOfGravityPositionLimitFlag forwardCenterOfGravityPositionLimitFlag,
        AlignmentAllowanceLineUpFlag alignmentAllowanceLineUpFlag,
        double? lowestLimitGrossLevelOffHeightInFeet = null,
        double? secondSegmentGradientInPercent = null,
        double? thrustReducedOrMaxRatio = null,
        double? fourthSegmentGradientInPercent = null,
        double? firstSegmentGradientInPercent = null)
    {
        // Check.NotNull throws ArgumentNullException with the parameter name when a value is null.
        // The plain and nullable doubles are not checked, and null is allowed for the nullable
        // ones.
        Check.NotNull(acType, nameof(acType));
        Check.NotNull(engineType, nameof(engineType));
        Check.NotNull(v1VrChoice, nameof(v1VrChoice));
        Check.NotNull(v2VsChoice, nameof(v2VsChoice));
        Check.NotNull(runwayEndScreenHeightInFeet, nameof(runwayEndScreenHeightInFeet));
        Check.NotNull(extendedSecondSegmentFlag, nameof(extendedSecondSegmentFlag));
        Check.NotNull(fixedGrossLevelOffHeightFlag, nameof(fixedGrossLevelOffHeightFlag));
        Check.NotNull(selectedMaxComputationalWeightFlag, nameof(selectedMaxComputationalWeightFlag));
        Check.NotNull(forwardCenterOfGravityPositionLimitFlag, nameof(forwardCenterOfGravityPositionLimitFlag));
        Check.NotNull(alignmentAllowanceLineUpFlag, nameof(alignmentAllowanceLineUpFlag));

        //防止同一工况被重复创建
        var existing = await PoptRepository.AnyAsync(x => x.AcType == acType && x.EngineType == engineType).ConfigureAwait(false);

        // The existence test covers only the pair, so two calls for the same AcType and EngineType
        // with different settings still conflict.
        if (existing)
        {
            // The message is the localized GivenEntityAlreadyExist text with the localized Popt
            // name as its argument, and the exception is marked to be logged as a warning.
            throw new UserFriendlyException(L["GivenEntityAlreadyExist", L["Popt"]], null, null, null, Microsoft.Extensions.Logging.LogLevel.Warning);
        }


        var popt = new Popt(

             GuidGenerator.Create(),
             acType,
             engineType,
             v1VrChoice,
             v2VsChoice,
             runwayEndScreenHeightInFeet,
             extendedSecondSegmentFlag,
             alignmentAllowanceForToraTodaInMeters,
             alignmentAllowanceForAsdaInMeters,
             fixedGrossLevelOffHeightFlag,
             selectedMaxComputationalWeightFlag,
             selectedMaxComputationalWeightInKilograms,
             togaTimeLimitInMinutes,
             forwardCenterOfGravityPositionLimitFlag,
             alignmentAllowanceLineUpFlag,
             lowestLimitGrossLevelOffHeightInFeet,
             secondSegmentGradientInPercent,
             thrustReducedOrMaxRatio,
             fourthSegmentGradientInPercent,
             firstSegmentGradientInPercent
             );

        // Passing true saves at once, so the record is stored before the snapshot call below
        // receives its id.
        await PoptRepository.InsertAsync(popt, true).ConfigureAwait(false);

        await PoptSnapshotManager.GetOrAddAsync(popt.Id).ConfigureAwait(false);

        return popt;
    }

    public async Task<Popt> UpdateAsync(
        Guid id,
        V1VrChoice v1VrChoice,
        V2VsChoice v2VsChoice,
        RunwayEndScreenHeightInFeet runwayEndScreenHeightInFeet,
        ExtendedSecondSegmentFlag extendedSecondSegmentFlag,
        double alignmentAllowanceForToraTodaInMeters,
        double alignmentAllowanceForAsdaInMeters,
        FixedGrossLevelOffHeightFlag fixedGrossLevelOffHeightFlag,
        SelectedMaxComputationalWeightFlag selectedMaxComputationalWeightFlag,
        double selectedMaxComputationalWeightInKilograms,
        double togaTimeLimitInMinutes,
        ForwardCenterOfGravityPositionLimitFlag forwardCenterOfGravityPositionLimitFlag,
        AlignmentAllowanceLineUpFlag alignmentAllowanceLineUpFlag,
         double? lowestLimitGrossLevelOffHeightInFeet = null,
         double? secondSegmentGradientInPercent = null,
         double? thrustReducedOrMaxRatio = null,
         double? fourthSegmentGradientInPercent = null,
         double? firstSegmentGradientInPercent = null
        )
    {
        //对传入的设定做非空检测，防止用户将设定置为null
        Check.NotNull(v1VrChoice, nameof(v1VrChoice));
        Check.NotNull(v2VsChoice, nameof(v2VsChoice));
        Check.NotNull(runwayEndScreenHeightInFeet, nameof(runwayEndScreenHeightInFeet));
        Check.NotNull(extendedSecondSegmentFlag, nameof(extendedSecondSegmentFlag));
        Check.NotNull(fixedGrossLevelOffHeightFlag, nameof(fixedGrossLevelOffHeightFlag));
        Check.NotNull(selectedMaxComputationalWeightFlag, nameof(selectedMaxComputationalWeightFlag));
        Check.NotNull(forwardCenterOfGravityPositionLimitFlag, nameof(forwardCenterOfGravityPositionLimitFlag));
        Check.NotNull(alignmentAllowanceLineUpFlag, nameof(alignmentAllowanceLineUpFlag));

        // GetAsync throws EntityNotFoundException when no record has this id, so nothing below
        // runs for a missing record.
        var poptInDb = await PoptRepository.GetAsync(id).ConfigureAwait(false);

        //先创建一个不会存储到数据库的实体用来判断是否发生了改变
        var popt = new Popt(

            GuidGenerator.Create(),
            poptInDb.AcType,
            poptInDb.EngineType,
            v1VrChoice,
            v2VsChoice,
            runwayEndScreenHeightInFeet,
            extendedSecondSegmentFlag,
            alignmentAllowanceForToraTodaInMeters,
            alignmentAllowanceForAsdaInMeters,
            fixedGrossLevelOffHeightFlag,
            selectedMaxComputationalWeightFlag,
            selectedMaxComputationalWeightInKilograms,
            togaTimeLimitInMinutes,
            forwardCenterOfGravityPositionLimitFlag,
            alignmentAllowanceLineUpFlag,
            lowestLimitGrossLevelOffHeightInFeet,
            secondSegmentGradientInPercent,
            thrustReducedOrMaxRatio,
            fourthSegmentGradientInPercent,
            firstSegmentGradientInPercent

            );

        // The transient copy carries the stored AcType and EngineType, a new Guid and no audit
        // values. Whether an unchanged update is detected therefore depends on which members the
        // comparer compares. When the comparer reports equal, the stored entity is returned
        // without saving or any snapshot call.
        if (ComparerFactory.IsEqual(popt, poptInDb))
        {
            return poptInDb;
        }

        // This call comes before any field changes, so it sees the record as it was stored before
        // this update.
        await PoptSnapshotManager.GetOrAddAsync(id).ConfigureAwait(false);

        // AcType and EngineType are not reassigned, so the pair chosen at creation stays fixed.
        poptInDb.V1VrChoice = v1VrChoice;
        poptInDb.V2VsChoice = v2VsChoice;
        poptInDb.RunwayEndScreenHeightInFeet = runwayEndScreenHeightInFeet;
        poptInDb.ExtendedSecondSegmentFlag = extendedSecondSegmentFlag;
        poptInDb.AlignmentAllowanceForToraTodaInMeters = alignmentAllowanceForToraTodaInMeters;
        poptInDb.AlignmentAllowanceForAsdaInMeters = alignmentAllowanceForAsdaInMeters;
        poptInDb.FixedGrossLevelOffHeightFlag = fixedGrossLevelOffHeightFlag;
        poptInDb.SelectedMaxComputationalWeightFlag = selectedMaxComputationalWeightFlag;
        poptInDb.SelectedMaxComputationalWeightInKilograms = selectedMaxComputationalWeightInKilograms;
        poptInDb.TogaTimeLimitInMinutes = togaTimeLimitInMinutes;
        poptInDb.ForwardCenterOfGravityPositionLimitFlag = forwardCenterOfGravityPositionLimitFlag;
        poptInDb.AlignmentAllowanceLineUpFlag = alignmentAllowanceLineUpFlag;

        // Optional values overwrite the stored ones even when null, so omitting
        // secondSegmentGradientInPercent on an update clears a stored 2.4 to null.
        poptInDb.LowestLimitGrossLevelOffHeightInFeet = lowestLimitGrossLevelOffHeightInFeet;
        poptInDb.SecondSegmentGradientInPercent = secondSegmentGradientInPercent;
        poptInDb.ThrustReducedOrMaxRatio = thrustReducedOrMaxRatio;
        poptInDb.FourthSegmentGradientInPercent = fourthSegmentGradientInPercent;
        poptInDb.FirstSegmentGradientInPercent = firstSegmentGradientInPercent;

        await PoptRepository.UpdateAsync(poptInDb, true).ConfigureAwait(false);

        // LastModificationTime is filled by the audited save above, so this call must follow it.
        // If the value were still null, .Value would throw InvalidOperationException.
        await PoptSnapshotManager.UnAnchorLatestSnapshotAsync(id, poptInDb.LastModificationTime.Value).ConfigureAwait(false);


        return poptInDb;
    }

    /// <summary>
    /// Follows the same order as an update: load, snapshot call, saved delete, then the un-anchor
    /// call with the deletion time.
    /// </summary>
    public async Task DeleteAsync(Guid id)
    {
        var popt = await PoptRepository.GetAsync(id).ConfigureAwait(false);

        await PoptSnapshotManager.GetOrAddAsync(id).ConfigureAwait(false);

        // For a full-audited entity, ABP's repository marks the row soft deleted and sets
        // DeletionTime instead of removing it, and the next line reads that DeletionTime.
        await PoptRepository.DeleteAsync(popt, true).ConfigureAwait(false);

        await PoptSnapshotManager.UnAnchorLatestSnapshotAsync(id, popt.DeletionTime.Value).ConfigureAwait(false);
    }
}
