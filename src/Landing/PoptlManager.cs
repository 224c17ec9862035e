/*
 * Domain service that writes Poptl rows and keeps their snapshot cache in step with them. Reads
 * never touch the table directly: GetPoptlAsync asks the snapshot manager for the item matching an
 * aircraft/engine pair, optionally as of a given time. Writes keep a fixed order. Create inserts
 * the row and then primes the cache by id. Update and delete first make sure a cache item exists
 * for the current row, then save, then un-anchor the latest snapshot at the audit time that the
 * save produced.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.Localization;
using IxbeRio.ScapDrarevex.Localization;
using IxbeRio.ScapDrarevex.Scap;
using Volo.Abp;
using IxbeRio.ObjectsComparer;
using Volo.Abp.Caching;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Services;
using Volo.Abp.Settings;
using Volo.Abp.Linq;
using Volo.Abp.Timing;
using Volo.Abp.Data;
using System.Linq;
using Microsoft.Extensions.Logging;
using Volo.Abp.Localization;
using Volo.Abp.DistributedLocking;
using Volo.Abp.DependencyInjection;
using IxbeRio.ScapDrarevex.Landing.Caching;
using IxbeRio.ScapDrarevex.Landing.Managers;
using IxbeRio.EntitySnapshot.Anchoring;
using IxbeRio.EntitySnapshot.Manager;
using IxbeRio.ScapDrarevex.Basis;

namespace IxbeRio.ScapDrarevex.Landing
{
   public class PoptlManager : DomainService, IPoptlManager
   {
     /// <summary>
     /// All four services are resolved lazily through the provider ABP gives each domain service,
     /// so none of them is created until first used.
     /// </summary>
     protected IStringLocalizer<ScapDrarevexResource> L => LazyServiceProvider.LazyGetRequiredService<IStringLocalizer<ScapDrarevexResource>>();

     protected IObjectsComparerFactory ComparerFactory => LazyServiceProvider.LazyGetRequiredService<IObjectsComparerFactory>();

     protected IPoptlRepository PoptlRepository => LazyServiceProvider.LazyGetRequiredService<IPoptlRepository>();

     protected IPoptlSnapshotManager PoptlSnapshotManager => LazyServiceProvider.LazyGetRequiredService<IPoptlSnapshotManager>();


    /// <summary>
    /// The filter and the optional time are passed straight to the snapshot manager, which decides
    /// what a null time selects and what happens when no item matches.
    /// </summary>
    public async Task<PoptlCacheItem> GetPoptlAsync(
     AcType acType,
     EngineType engineType,
     DateTime? retrieveTime = null)
    {
        return await PoptlSnapshotManager.GetOrAddAsync(
           x => x.AcType == acType && x.EngineType == engineType,
           retrieveTime).ConfigureAwait(false);
    }

    public async Task<Poptl> CreateAsync(
    AcType acType,
    EngineType engineType,
    SelectedMaxComputationalWeightFlag selectedMaxComputationalWeightFlag,
    double selectedMaxComputationalWeightInKilograms,
    ForwardCenterOfGravityPositionLimitFlag forwardCenterOfGravityPositionLimitFlag,
    ApproachClimbSpeedFlag approachClimbSpeedFlag,
    LandingClimbSpeedFlag landingClimbSpeedFlag,
    double? thresholdSpeedFactor = null,
    double? approachClimbGrossGradientInPercent = null,
    double? approachClimbSpeedValueInKt = null,
    double? landingClimbGrossGradientInPercent = null,
    double? landingClimbSpeedValueInKt = null,
    double? runwayEndScreenHeightInFeet = null,
    double? dv = null
    )
    {
        // Only the type pair and the four flags are checked; the weight and the nullable doubles
        // pass through without validation.
        Check.NotNull(acType, nameof(acType));
        Check.NotNull(engineType, nameof(engineType));

        Check.NotNull(selectedMaxComputationalWeightFlag, nameof(selectedMaxComputationalWeightFlag));
        Check.NotNull(forwardCenterOfGravityPositionLimitFlag, nameof(forwardCenterOfGravityPositionLimitFlag));
        Check.NotNull(approachClimbSpeedFlag, nameof(approachClimbSpeedFlag));
        Check.NotNull(landingClimbSpeedFlag, nameof(landingClimbSpeedFlag));

        // One row per aircraft/engine pair. A match throws a localized UserFriendlyException, with
        // the entity name nested in the message and logged at Warning level, before anything is
        // written.
        if (await PoptlRepository.AnyAsync(x => x.AcType == acType && x.EngineType == engineType).ConfigureAwait(false))
        {
            throw new UserFriendlyException(
            L["GivenEntityAlreadyExist", L["Poptl"]],
            null,
            null,
            null,
            Microsoft.Extensions.Logging.LogLevel.Warning);
        }

        // The id comes from ABP's GuidGenerator. InsertAsync then saves at once (autoSave true),
        // so the new row is already stored when the cache is primed by its id.
        var poptl = new Poptl(
        GuidGenerator.Create(),
        acType,
        engineType,
        selectedMaxComputationalWeightFlag,
        selectedMaxComputationalWeightInKilograms,
        forwardCenterOfGravityPositionLimitFlag,
        approachClimbSpeedFlag,
        landingClimbSpeedFlag,
        thresholdSpeedFactor,
        approachClimbGrossGradientInPercent,
        approachClimbSpeedValueInKt,
        landingClimbGrossGradientInPercent,
        landingClimbSpeedValueInKt,
        runwayEndScreenHeightInFeet,
        dv

        );
        // Add to database
        await PoptlRepository.InsertAsync(poptl, true).ConfigureAwait(false);
        // Add cache item
        await PoptlSnapshotManager.GetOrAddAsync(poptl.Id).ConfigureAwait(false);

        return poptl;
    }

    /// <summary>
    /// The type pair cannot change here; it is copied from the stored row.
    /// </summary>
    public async Task<Poptl> UpdateAsync(
        Guid id,
        SelectedMaxComputationalWeightFlag selectedMaxComputationalWeightFlag,
        double selectedMaxComputationalWeightInKilograms,
        ForwardCenterOfGravityPositionLimitFlag forwardCenterOfGravityPositionLimitFlag,
        ApproachClimbSpeedFlag approachClimbSpeedFlag,
        LandingClimbSpeedFlag landingClimbSpeedFlag,
        double? thresholdSpeedFactor = null,
        double? approachClimbGrossGradientInPercent = null,
        double? approachClimbSpeedValueInKt = null,
        double? landingClimbGrossGradientInPercent = null,
        double? landingClimbSpeedValueInKt = null,
        double? runwayEndScreenHeightInFeet = null,
        double? dv = null
        )
    {
        Check.NotNull(selectedMaxComputationalWeightFlag, nameof(selectedMaxComputationalWeightFlag));
        Check.NotNull(forwardCenterOfGravityPositionLimitFlag, nameof(forwardCenterOfGravityPositionLimitFlag));
        Check.NotNull(approachClimbSpeedFlag, nameof(approachClimbSpeedFlag));
        Check.NotNull(landingClimbSpeedFlag, nameof(landingClimbSpeedFlag));

        // GetAsync throws when no row has this id, so nothing below runs for a missing id.
        Poptl poptlInDb = await PoptlRepository.GetAsync(id).ConfigureAwait(false);

        // Built with a new id only for the comparison, so whether it can ever equal the stored row
        // depends on which members the comparer is set to ignore, such as Id and the audit fields.
        var poptl = new Poptl(
            GuidGenerator.Create(),
        poptlInDb.AcType,
        poptlInDb.EngineType,
        selectedMaxComputationalWeightFlag,
        selectedMaxComputationalWeightInKilograms,
        forwardCenterOfGravityPositionLimitFlag,
        approachClimbSpeedFlag,
        landingClimbSpeedFlag,
        thresholdSpeedFactor,
        approachClimbGrossGradientInPercent,
        approachClimbSpeedValueInKt,
        landingClimbGrossGradientInPercent,
        landingClimbSpeedValueInKt,
        runwayEndScreenHeightInFeet,
        dv
        );
        // Early return
        if (ComparerFactory.IsEqual(poptl, poptlInDb))
        {
            // Nothing has changed, so there is no save, no cache call and no un-anchoring.
            return poptlInDb;
        }

        // Runs before any property is overwritten, so the cache item it ensures reflects the
        // stored values, not the new ones.
        await PoptlSnapshotManager.GetOrAddAsync(id).ConfigureAwait(false);


        // Update given properties
        poptlInDb.SelectedMaxComputationalWeightFlag = selectedMaxComputationalWeightFlag;
        poptlInDb.SelectedMaxComputationalWeightInKilograms = selectedMaxComputationalWeightInKilograms;
        poptlInDb.ForwardCenterOfGravityPositionLimitFlag = forwardCenterOfGravityPositionLimitFlag;
        poptlInDb.ApproachClimbSpeedFlag = approachClimbSpeedFlag;
        poptlInDb.LandingClimbSpeedFlag = landingClimbSpeedFlag;
        // Every editable field is overwritten, so an optional argument left out clears its stored
        // value to null instead of keeping it.
        poptlInDb.ThresholdSpeedFactor = thresholdSpeedFactor;
        poptlInDb.ApproachClimbGrossGradientInPercent = approachClimbGrossGradientInPercent;
        poptlInDb.ApproachClimbSpeedValueInKt = approachClimbSpeedValueInKt;
        poptlInDb.LandingClimbGrossGradientInPercent = landingClimbGrossGradientInPercent;
        poptlInDb.LandingClimbSpeedValueInKt = landingClimbSpeedValueInKt;
        poptlInDb.RunwayEndScreenHeightInFeet = runwayEndScreenHeightInFeet;
        poptlInDb.Dv = dv;


        // Saving at once lets auditing set LastModificationTime, which the next step needs; the
        // null-forgiving read of Value throws if it is still null.
        await PoptlRepository.UpdateAsync(poptlInDb, true).ConfigureAwait(false);

        // Un-anchor latest snapshot
        await PoptlSnapshotManager.UnAnchorLatestSnapshotAsync(id, poptlInDb.LastModificationTime!.Value).ConfigureAwait(false);


        // Returns the same tracked instance, which now holds the new values.
        return poptlInDb;
    }

    public async Task DeleteAsync(Guid id)
    {
        // Throws if the id is unknown; the cache is then ensured for the row as it stands before
        // deletion.
        var poptl = await PoptlRepository.GetAsync(id).ConfigureAwait(false);
        // Ensure existing cached item
        await PoptlSnapshotManager.GetOrAddAsync(id).ConfigureAwait(false);
        // Poptl is soft-deletable through its audited base, so the row is kept and marked as
        // deleted. Saving at once sets the DeletionTime that the next line reads.
        await PoptlRepository.DeleteAsync(poptl, true).ConfigureAwait(false);
        // Un-anchor latest snapshot
        await PoptlSnapshotManager.UnAnchorLatestSnapshotAsync(id, poptl.DeletionTime!.Value).ConfigureAwait(false);
    }
  }
}
