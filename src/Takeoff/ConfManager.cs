/*
 * Manages the takeoff configuration records and keeps an entity snapshot history beside them.
 * Reads go through the snapshot manager, which can also return the state as of an earlier time.
 * Create rejects a second record for an aircraft and engine pair that already exists, inserts the
 * record, then snapshots it. Update and delete follow a fixed order: snapshot the current state,
 * write the change, then release the latest snapshot using the write's audit timestamp as the
 * cut-off. An update whose new values compare equal to the stored ones returns early and writes
 * nothing.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.Localization;
using IxbeRio.ObjectsComparer;
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapDrarevex.Localization;
using IxbeRio.ScapDrarevex.Scap;
using IxbeRio.ScapDrarevex.Takeoff.Caching;
using IxbeRio.ScapDrarevex.Takeoff.Managers;
using Volo.Abp;
using Volo.Abp.Caching;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Services;
using Volo.Abp.Guids;

namespace IxbeRio.ScapDrarevex.Takeoff;

public class ConfManager : DomainService, IConfManager, ITransientDependency
{
    /// <summary>
    /// Each dependency is resolved lazily from the service provider on first use, so the
    /// constructor takes no arguments.
    /// </summary>
    protected IStringLocalizer<ScapDrarevexResource> L => LazyServiceProvider.LazyGetRequiredService<IStringLocalizer<ScapDrarevexResource>>();

    protected IObjectsComparerFactory ComparerFactory => LazyServiceProvider.LazyGetRequiredService<IObjectsComparerFactory>();

    protected IConfRepository ConfRepository => LazyServiceProvider.LazyGetRequiredService<IConfRepository>();

    protected IConfSnapshotManager ConfSnapshotManager => LazyServiceProvider.LazyGetRequiredService<IConfSnapshotManager>();

    public async Task<ConfCacheItem> GetConfAsync(AcType acType, EngineType engineType, DateTime? retrieveTime = null)
    {
        // Lookup is by aircraft and engine pair, not by id. A null retrieveTime is passed through
        // to the snapshot manager, which decides what it means.
        return await ConfSnapshotManager.GetOrAddAsync(x => x.AcType == acType && x.EngineType == engineType, retrieveTime).ConfigureAwait(false);
    }

    public async Task<Conf> CreateAsync(AcType acType,
        EngineType engineType,
        TakeoffConfiguration takeoffConfiguration,
        AirConditioning airConditioning,
        AntiIcing antiIcing,
        AntiSkid antiSkid,
        TakeoffThrustReverseCredit thrustReverseCredit,
        MelLandingGearPosition melLandingGearPosition,
        TakeoffLandingGearPosition landingGearPosition,
        TakeoffAutoBrakes autoBrakes,
        MelBrake melBrake,
        EngineFailure engineFailure,
        EngineOption engineOption)
    {
        Check.NotNull(acType, nameof(acType));
        Check.NotNull(engineType, nameof(engineType));
        Check.NotNull(takeoffConfiguration, nameof(takeoffConfiguration));
        Check.NotNull(airConditioning, nameof(airConditioning));
        Check.NotNull(antiIcing, nameof(antiIcing));
        Check.NotNull(antiSkid, nameof(antiSkid));
        Check.NotNull(thrustReverseCredit, nameof(thrustReverseCredit));
        Check.NotNull(landingGearPosition, nameof(landingGearPosition));
        Check.NotNull(melLandingGearPosition, nameof(melLandingGearPosition));
        Check.NotNull(autoBrakes, nameof(autoBrakes));
        Check.NotNull(melBrake, nameof(melBrake));
        Check.NotNull(engineFailure, nameof(engineFailure));
        Check.NotNull(engineOption, nameof(engineOption));

        // Only one record may exist per aircraft type and engine type pair. This check and the
        // insert are separate calls, so two concurrent creates can both pass the check.
        var existing = await ConfRepository.AnyAsync(x => x.AcType == acType && x.EngineType == engineType).ConfigureAwait(false);
        if (existing)
        {
            // The localized message is built from the "Conf" entity name inserted into the
            // "GivenEntityAlreadyExist" template.
            throw new UserFriendlyException(L["GivenEntityAlreadyExist", L["Conf"]]);
        }

        var conf = new Conf(GuidGenerator.Create(),
            acType,
            engineType,
            takeoffConfiguration,
            airConditioning,
            antiIcing,
            antiSkid,
            thrustReverseCredit,
            melLandingGearPosition,
            landingGearPosition,
            autoBrakes,
            melBrake,
            engineFailure,
            engineOption);

        await ConfRepository.InsertAsync(conf).ConfigureAwait(false);

        // Snapshots the new record right away so its first state is part of the history.
        await ConfSnapshotManager.GetOrAddAsync(conf.Id).ConfigureAwait(false);

        return conf;
    }

    public async Task<Conf> UpdateAsync(Guid id,
        TakeoffConfiguration takeoffConfiguration,
        AirConditioning airConditioning,
        AntiIcing antiIcing,
        AntiSkid antiSkid,
        TakeoffThrustReverseCredit thrustReverseCredit,
        MelLandingGearPosition melLandingGearPosition,
        TakeoffLandingGearPosition landingGearPosition,
        TakeoffAutoBrakes autoBrakes,
        MelBrake melBrake,
        EngineFailure engineFailure,
        EngineOption engineOption)
    {
        Check.NotNull(takeoffConfiguration, nameof(takeoffConfiguration));
        Check.NotNull(airConditioning, nameof(airConditioning));
        Check.NotNull(antiIcing, nameof(antiIcing));
        Check.NotNull(antiSkid, nameof(antiSkid));
        Check.NotNull(thrustReverseCredit, nameof(thrustReverseCredit));
        Check.NotNull(landingGearPosition, nameof(landingGearPosition));
        Check.NotNull(melLandingGearPosition, nameof(melLandingGearPosition));
        Check.NotNull(autoBrakes, nameof(autoBrakes));
        Check.NotNull(melBrake, nameof(melBrake));
        Check.NotNull(engineFailure, nameof(engineFailure));
        Check.NotNull(engineOption, nameof(engineOption));

        // The repository's GetAsync throws when no record with this id exists, so a missing id
        // never reaches the comparison.
        var confInDb = await ConfRepository.GetAsync(id).ConfigureAwait(false);

        // This instance exists only for the comparison below and is never saved. It copies the
        // stored aircraft and engine type, because an update cannot change the pair, but it gets a
        // fresh id.
        var conf = new Conf(GuidGenerator.Create(),
            confInDb.AcType,
            confInDb.EngineType,
            takeoffConfiguration,
            airConditioning,
            antiIcing,
            antiSkid,
            thrustReverseCredit,
            melLandingGearPosition,
            landingGearPosition,
            autoBrakes,
            melBrake,
            engineFailure,
            engineOption);

        // When the comparer finds no difference, the method returns early, so no snapshot is taken
        // and nothing is written or audited.
        if (ComparerFactory.IsEqual(conf, confInDb))
        {
            return confInDb;
        }

        // The snapshot must be taken before the properties are overwritten so that it records the
        // state as it was before the update.
        await ConfSnapshotManager.GetOrAddAsync(id).ConfigureAwait(false);

        confInDb.TakeoffConfiguration = takeoffConfiguration;
        confInDb.AirConditioning = airConditioning;
        confInDb.AntiIcing = antiIcing;
        confInDb.AntiSkid = antiSkid;
        confInDb.ThrustReverseCredit = thrustReverseCredit;
        confInDb.MelLandingGearPosition = melLandingGearPosition;
        confInDb.LandingGearPosition = landingGearPosition;
        confInDb.AutoBrakes = autoBrakes;
        confInDb.MelBrake = melBrake;
        confInDb.EngineFailure = engineFailure;
        confInDb.EngineOption = engineOption;

        await ConfRepository.UpdateAsync(confInDb).ConfigureAwait(false);

        // LastModificationTime is the audit time of this update. The null-forgiving access expects
        // it to be set by the time the repository call returns.
        await ConfSnapshotManager.UnAnchorLatestSnapshotAsync(id, confInDb.LastModificationTime!.Value).ConfigureAwait(false);

        return confInDb;
    }

    public async Task DeleteAsync(Guid id)
    {
        var conf = await ConfRepository.GetAsync(id).ConfigureAwait(false);

        // The state is snapshotted before the delete, while the record can still be read.
        await ConfSnapshotManager.GetOrAddAsync(id).ConfigureAwait(false);

        await ConfRepository.DeleteAsync(conf).ConfigureAwait(false);

        // Because the entity is soft-deletable, deleting it sets DeletionTime, which then serves
        // as the cut-off for the latest snapshot.
        await ConfSnapshotManager.UnAnchorLatestSnapshotAsync(id, conf.DeletionTime!.Value).ConfigureAwait(false);
    }
}
