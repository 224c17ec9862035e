/*
 * Domain service that manages Confl records and the snapshot history kept for them. Reads go
 * through IConflSnapshotManager, queried by aircraft type, engine type and an optional retrieval
 * time, while writes go through IConflRepository. Each create, update or delete calls the snapshot
 * manager for the record's id around the repository change. Update and delete then unanchor the
 * latest snapshot at the record's modification or deletion time, so the two stores are touched in
 * a fixed order. All collaborators are resolved lazily from LazyServiceProvider on first use.
 */
#nullable enable
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Localization;
using Volo.Abp;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Services;
using IxbeRio.ObjectsComparer;
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapDrarevex.Landing.Caching;
using IxbeRio.ScapDrarevex.Landing.Managers;
using IxbeRio.ScapDrarevex.Localization;
using IxbeRio.ScapDrarevex.Scap;

namespace IxbeRio.ScapDrarevex.Landing;

public class ConflManager : DomainService, IConflManager
{
    #region ----- Services -----

    /// <summary>
    /// Localizer used to build the duplicate-record message in CreateAsync.
    /// </summary>
    protected IStringLocalizer<ScapDrarevexResource> L => LazyServiceProvider.LazyGetRequiredService<IStringLocalizer<ScapDrarevexResource>>();

    /// <summary>
    /// Comparer used by UpdateAsync to skip writes that would change nothing.
    /// </summary>
    protected IObjectsComparerFactory ComparerFactory => LazyServiceProvider.LazyGetRequiredService<IObjectsComparerFactory>();

    protected IConflRepository ConflRepository => LazyServiceProvider.LazyGetRequiredService<IConflRepository>();

    protected IConflSnapshotManager ConflSnapshotManager => LazyServiceProvider.LazyGetRequiredService<IConflSnapshotManager>();

    #endregion

    /// <summary>
    /// Forwards a predicate matching AcType and EngineType to the snapshot manager, together with
    /// retrieveTime, which stays null when the caller omits it. The result is a cache item, not the
    /// tracked entity.
    /// </summary>
    public async Task<ConflCacheItem> GetConflAsync(AcType acType, EngineType engineType, DateTime? retrieveTime = null)
    {
        return await ConflSnapshotManager.GetOrAddAsync(x => x.AcType == acType && x.EngineType == engineType, retrieveTime)
            .ConfigureAwait(false);
    }

    public async Task<Confl> CreateAsync(
        AcType acType,
        EngineType engineType,
        ApproachConfiguration approachConfiguration,
        LandingConfiguration landingConfiguration,
        AirConditioning airConditioning,
        AntiIcing antiIcing,
        GroundSpoilers groundSpoilers,
        AntiSkid antiSkid,
        LandingThrustReverseCredit thrustReverseCredit,
        LandingLandingGearPosition landingGearPosition,
        MelLandingGearPosition melLandingGearPosition,
        LandingAutoBrakes autoBrakes,
        MelBrake melBrake)
    {
        // Each argument goes through Check.NotNull, which throws ArgumentNullException naming the
        // parameter when it is null.
        Check.NotNull(acType, nameof(acType));
        Check.NotNull(engineType, nameof(engineType));
        Check.NotNull(approachConfiguration, nameof(approachConfiguration));
        Check.NotNull(landingConfiguration, nameof(landingConfiguration));
        Check.NotNull(airConditioning, nameof(airConditioning));
        Check.NotNull(antiIcing, nameof(antiIcing));
        Check.NotNull(groundSpoilers, nameof(groundSpoilers));
        Check.NotNull(antiSkid, nameof(antiSkid));
        Check.NotNull(thrustReverseCredit, nameof(thrustReverseCredit));
        Check.NotNull(landingGearPosition, nameof(landingGearPosition));
        Check.NotNull(melLandingGearPosition, nameof(melLandingGearPosition));
        Check.NotNull(autoBrakes, nameof(autoBrakes));
        Check.NotNull(melBrake, nameof(melBrake));

        // Only one Confl may exist per AcType and EngineType pair. A second create for the same
        // pair throws a UserFriendlyException with a localized message, logged at Warning level,
        // and nothing is inserted.
        var alreadyExists = await ConflRepository.AnyAsync(x => x.AcType == acType && x.EngineType == engineType)
            .ConfigureAwait(false);
        if (alreadyExists)
        {
            throw new UserFriendlyException(L["GivenEntityAlreadyExist", L["Confl"]], logLevel: LogLevel.Warning);
        }

        // The id comes from GuidGenerator rather than from the caller.
        var confl = new Confl(GuidGenerator.Create(), acType, engineType, approachConfiguration, landingConfiguration, airConditioning, antiIcing, groundSpoilers, antiSkid, thrustReverseCredit, landingGearPosition, melLandingGearPosition, autoBrakes, melBrake);

        // The snapshot call that follows receives only the new id, so it runs after the insert.
        await ConflRepository.InsertAsync(confl)
            .ConfigureAwait(false);

        // Update latest snapshot
        await ConflSnapshotManager.GetOrAddAsync(confl.Id)
            .ConfigureAwait(false);


        return confl;
    }

    public async Task<Confl> UpdateAsync(Guid id,
        ApproachConfiguration approachConfiguration,
        LandingConfiguration landingConfiguration,
        AirConditioning airConditioning,
        AntiIcing antiIcing,
        GroundSpoilers groundSpoilers,
        AntiSkid antiSkid,
        LandingThrustReverseCredit thrustReverseCredit,
        LandingLandingGearPosition landingGearPosition,
        MelLandingGearPosition melLandingGearPosition,
        LandingAutoBrakes autoBrakes,
        MelBrake melBrake)
    {
        Check.NotNull(approachConfiguration, nameof(approachConfiguration));
        Check.NotNull(landingConfiguration, nameof(landingConfiguration));
        Check.NotNull(airConditioning, nameof(airConditioning));
        Check.NotNull(antiIcing, nameof(antiIcing));
        Check.NotNull(groundSpoilers, nameof(groundSpoilers));
        Check.NotNull(antiSkid, nameof(antiSkid));
        Check.NotNull(thrustReverseCredit, nameof(thrustReverseCredit));
        Check.NotNull(landingGearPosition, nameof(landingGearPosition));
        Check.NotNull(melLandingGearPosition, nameof(melLandingGearPosition));
        Check.NotNull(autoBrakes, nameof(autoBrakes));
        Check.NotNull(melBrake, nameof(melBrake));

        // GetAsync throws when no record has this id, so updating a missing record fails before
        // anything is written.
        var conflInDb = await ConflRepository.GetAsync(id)
            .ConfigureAwait(false);

        // This candidate combines the stored AcType and EngineType with the new values and stands
        // for the proposed state. As a result, the aircraft type and engine type can never change
        // through an update.
        var confl = new Confl(GuidGenerator.Create(),
            conflInDb.AcType,
            conflInDb.EngineType,
            approachConfiguration,
            landingConfiguration,
            airConditioning,
            antiIcing,
            groundSpoilers,
            antiSkid,
            thrustReverseCredit,
            landingGearPosition,
            melLandingGearPosition,
            autoBrakes,
            melBrake);

        // When the comparer finds the candidate equal to the stored record, the stored entity is
        // returned as is, and neither the snapshot manager nor the repository is called.
        if (ComparerFactory.IsEqual(confl, conflInDb))
            return conflInDb;

        // The snapshot call runs before the properties are overwritten, so at that point the
        // record still holds its stored values.
        await ConflSnapshotManager.GetOrAddAsync(id).ConfigureAwait(false);

        conflInDb.ApproachConfiguration = approachConfiguration;
        conflInDb.LandingConfiguration = landingConfiguration;
        conflInDb.AirConditioning = airConditioning;
        conflInDb.AntiIcing = antiIcing;
        conflInDb.GroundSpoilers = groundSpoilers;
        conflInDb.AntiSkid = antiSkid;
        conflInDb.ThrustReverseCredit = thrustReverseCredit;
        conflInDb.LandingGearPosition = landingGearPosition;
        conflInDb.MelLandingGearPosition = melLandingGearPosition;
        conflInDb.AutoBrakes = autoBrakes;
        conflInDb.MelBrake = melBrake;

        await ConflRepository.UpdateAsync(conflInDb)
            .ConfigureAwait(false);

        // Unanchor latest snapshot
#pragma warning disable CS8629 // Nullable value type may be null.
        await ConflSnapshotManager.UnAnchorLatestSnapshotAsync(id, conflInDb.LastModificationTime!.Value)
            .ConfigureAwait(false);
#pragma warning restore CS8629 // Nullable value type may be null.

        return conflInDb;
    }

    public async Task DeleteAsync(Guid id)
    {
        // As in update, the lookup throws for an unknown id before any snapshot or delete call is
        // made.
        var confl = await ConflRepository.GetAsync(id)
            .ConfigureAwait(false);

        await ConflSnapshotManager.GetOrAddAsync(id)
            .ConfigureAwait(false);

        // After deletion, the record's DeletionTime becomes the unanchor time for its latest
        // snapshot. As in update, that value must be set by the time the delete call returns.
        await ConflRepository.DeleteAsync(confl)
            .ConfigureAwait(false);

        // Unanchor latest snapshot
        await ConflSnapshotManager.UnAnchorLatestSnapshotAsync(id, confl.DeletionTime!.Value)
            .ConfigureAwait(false);
    }
}
