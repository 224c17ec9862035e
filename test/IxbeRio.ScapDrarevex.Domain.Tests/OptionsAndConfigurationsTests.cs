/*
 * Runs each of the four option and configuration entities through one shared lifecycle: create,
 * refused duplicate, unchanged update, changed update and soft delete. Between the steps it reads
 * the cached value as of chosen times. Each fact binds AssertLifecycleAsync to one manager with
 * delegates and names its snapshot type, its cache item type, and the value that tells the before
 * and after states apart.
 */
using IxbeRio.EntitySnapshot.Anchoring;
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapDrarevex.Landing;
using IxbeRio.ScapDrarevex.Landing.Caching;
using IxbeRio.ScapDrarevex.Scap;
using IxbeRio.ScapDrarevex.Takeoff;
using IxbeRio.ScapDrarevex.Takeoff.Caching;
using Volo.Abp;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.Domain.Repositories;
using Xunit;

namespace IxbeRio.ScapDrarevex;

/// <summary>Popt, Conf, Poptl and Confl through their managers, with their time history.</summary>
public class OptionsAndConfigurationsTests : ScapDrarevexTestBase
{
    private const AcType Ac = AcType.B737Xwb_800;
    private const EngineType Eng = EngineType.Cfm;

    /// <summary>
    /// The weight of 50000 set here is the "before" value; UpdatePopt varies only the weight.
    /// </summary>
    private Task<Popt> CreatePopt() => Get<IPoptManager>().CreateAsync(Ac, Eng, V1VrChoice.Configured, V2VsChoice.Both,
        RunwayEndScreenHeightInFeet.Ft35OrAbove, ExtendedSecondSegmentFlag.NotUsed, 0, 0, FixedGrossLevelOffHeightFlag.Fixed,
        SelectedMaxComputationalWeightFlag.MTOW, 50000, 0, ForwardCenterOfGravityPositionLimitFlag.Yes, AlignmentAllowanceLineUpFlag.NotUsed);

    private Task<Popt> UpdatePopt(Guid id, double weight) => Get<IPoptManager>().UpdateAsync(id, V1VrChoice.Configured, V2VsChoice.Both,
        RunwayEndScreenHeightInFeet.Ft35OrAbove, ExtendedSecondSegmentFlag.NotUsed, 0, 0, FixedGrossLevelOffHeightFlag.Fixed,
        SelectedMaxComputationalWeightFlag.MTOW, weight, 0, ForwardCenterOfGravityPositionLimitFlag.Yes, AlignmentAllowanceLineUpFlag.NotUsed);

    private Task<Conf> CreateConf() => Get<IConfManager>().CreateAsync(Ac, Eng, TakeoffConfiguration.Conf1, AirConditioning.On,
        AntiIcing.Off, AntiSkid.Off, TakeoffThrustReverseCredit.Max, MelLandingGearPosition.Up, TakeoffLandingGearPosition.Down,
        TakeoffAutoBrakes.Off, MelBrake.UpTo2, EngineFailure.Min, EngineOption.No);

    private Task<Conf> UpdateConf(Guid id, TakeoffConfiguration configuration) => Get<IConfManager>().UpdateAsync(id, configuration,
        AirConditioning.On, AntiIcing.Off, AntiSkid.Off, TakeoffThrustReverseCredit.Max, MelLandingGearPosition.Up,
        TakeoffLandingGearPosition.Down, TakeoffAutoBrakes.Off, MelBrake.UpTo2, EngineFailure.Min, EngineOption.No);

    /// <summary>
    /// 60000 is the "before" weight; UpdatePoptl changes only this value.
    /// </summary>
    private Task<Poptl> CreatePoptl() => Get<IPoptlManager>().CreateAsync(Ac, Eng, SelectedMaxComputationalWeightFlag.MLW,
        60000, ForwardCenterOfGravityPositionLimitFlag.NotUsed, ApproachClimbSpeedFlag.Configured, LandingClimbSpeedFlag.Configured, 1.3);

    private Task<Poptl> UpdatePoptl(Guid id, double weight) => Get<IPoptlManager>().UpdateAsync(id, SelectedMaxComputationalWeightFlag.MLW,
        weight, ForwardCenterOfGravityPositionLimitFlag.NotUsed, ApproachClimbSpeedFlag.Configured, LandingClimbSpeedFlag.Configured, 1.3);

    private Task<Confl> CreateConfl() => Get<IConflManager>().CreateAsync(Ac, Eng, ApproachConfiguration.Normal, LandingConfiguration.Flaps40,
        AirConditioning.On, AntiIcing.Off, GroundSpoilers.Automatic, AntiSkid.Off, LandingThrustReverseCredit.Max,
        LandingLandingGearPosition.Down, MelLandingGearPosition.Up, LandingAutoBrakes.Disarm, MelBrake.Off);

    private Task<Confl> UpdateConfl(Guid id, ApproachConfiguration approach) => Get<IConflManager>().UpdateAsync(id, approach,
        LandingConfiguration.Flaps40, AirConditioning.On, AntiIcing.Off, GroundSpoilers.Automatic, AntiSkid.Off,
        LandingThrustReverseCredit.Max, LandingLandingGearPosition.Down, MelLandingGearPosition.Up, LandingAutoBrakes.Disarm, MelBrake.Off);

    /// <summary>
    /// Reads every snapshot row of type T through the generic repository.
    /// </summary>
    private async Task<List<T>> Snapshots<T>() where T : class, IEntity<Guid>, IEntitySnapshot =>
        (await Get<IRepository<T, Guid>>().GetQueryableAsync()).ToList();

    /// <summary>
    /// Records the time, then waits 20 ms so the next write falls strictly later; reading as of the
    /// recorded time then gives the state before that write.
    /// </summary>
    private static async Task<DateTime> NowThenWait() { var now = DateTime.Now; await Task.Delay(20); return now; }

    /// <summary>Create (a duplicate refused), unchanged update (no write), changed update, soft delete; earlier states readable.</summary>
    private async Task AssertLifecycleAsync<TSnapshot, TCache, TValue>(string localizedName,
        Func<Task<FullAuditedAggregateRoot<Guid>>> create, Func<Guid, bool, Task<FullAuditedAggregateRoot<Guid>>> update,
        Func<Guid, Task> delete, Func<DateTime?, Task<TCache?>> read, Func<TCache, TValue> value, TValue before, TValue after)
        where TSnapshot : class, IEntity<Guid>, IEntitySnapshot where TCache : class
    {
        // After create there is exactly one snapshot, still open, with no UnAnchorTime.
        var id = (await create()).Id;
        Assert.Null(Assert.Single(await Snapshots<TSnapshot>()).UnAnchorTime);
        // A second create for the same type pair throws, with a message naming the entity.
        var duplicate = await Assert.ThrowsAsync<UserFriendlyException>(create);
        Assert.Equal($"{localizedName} already exists for this aircraft type and engine type.", duplicate.Message);

        // An update with unchanged values returns the entity with no LastModificationTime and adds
        // no snapshot: nothing was written.
        Assert.Null((await update(id, false)).LastModificationTime);
        Assert.Null(Assert.Single(await Snapshots<TSnapshot>()).UnAnchorTime);
        var created = await NowThenWait();

        // After the change, reads with no time or with now give the new value, while a read as of
        // created gives the old one from history.
        await update(id, true);
        Assert.Equal(after, value((await read(null))!));
        Assert.Equal(after, value((await read(DateTime.Now))!));
        Assert.Equal(before, value((await read(created))!));
        var updated = await NowThenWait();

        // After the soft delete, current reads return null, yet reads as of the earlier times
        // still return the values valid then.
        await delete(id);
        Assert.Null(await read(null));
        Assert.Null(await read(DateTime.Now));
        Assert.Equal(after, value((await read(updated))!));
        Assert.Equal(before, value((await read(created))!));
    }

    /// <summary>
    /// Weight goes from 50000 to 62000; an unchanged update passes 50000 again.
    /// </summary>
    [Fact]
    public Task Popt_is_created_once_updated_on_change_deleted_softly_and_read_as_of_a_time() =>
        AssertLifecycleAsync<PoptSnapshot, PoptCacheItem, double>("Takeoff program options",
            async () => await CreatePopt(), async (id, change) => await UpdatePopt(id, change ? 62000 : 50000),
            id => Get<IPoptManager>().DeleteAsync(id), t => Get<IPoptManager>().GetPoptAsync(Ac, Eng, t),
            c => c.SelectedMaxComputationalWeightInKilograms, 50000, 62000);

    /// <summary>
    /// Conf1 changes to the clean flag configuration.
    /// </summary>
    [Fact]
    public Task Conf_is_created_once_updated_on_change_deleted_softly_and_read_as_of_a_time() =>
        AssertLifecycleAsync<ConfSnapshot, ConfCacheItem, TakeoffConfiguration>("Takeoff aircraft configuration",
            async () => await CreateConf(),
            async (id, change) => await UpdateConf(id, change ? TakeoffConfiguration.TakeoffFlagConfigurationClean : TakeoffConfiguration.Conf1),
            id => Get<IConfManager>().DeleteAsync(id), t => Get<IConfManager>().GetConfAsync(Ac, Eng, t),
            c => c.TakeoffConfiguration, TakeoffConfiguration.Conf1, TakeoffConfiguration.TakeoffFlagConfigurationClean);

    /// <summary>
    /// Weight goes from 60000 to 58000.
    /// </summary>
    [Fact]
    public Task Poptl_is_created_once_updated_on_change_deleted_softly_and_read_as_of_a_time() =>
        AssertLifecycleAsync<PoptlSnapshot, PoptlCacheItem, double>("Landing program options",
            async () => await CreatePoptl(), async (id, change) => await UpdatePoptl(id, change ? 58000 : 60000),
            id => Get<IPoptlManager>().DeleteAsync(id), t => Get<IPoptlManager>().GetPoptlAsync(Ac, Eng, t),
            c => c.SelectedMaxComputationalWeightInKilograms, 60000, 58000);

    /// <summary>
    /// Approach configuration goes from Normal to Flap1.
    /// </summary>
    [Fact]
    public Task Confl_is_created_once_updated_on_change_deleted_softly_and_read_as_of_a_time() =>
        AssertLifecycleAsync<ConflSnapshot, ConflCacheItem, ApproachConfiguration>("Landing aircraft configuration",
            async () => await CreateConfl(),
            async (id, change) => await UpdateConfl(id, change ? ApproachConfiguration.Flap1 : ApproachConfiguration.Normal),
            id => Get<IConflManager>().DeleteAsync(id), t => Get<IConflManager>().GetConflAsync(Ac, Eng, t),
            c => c.ApproachConfiguration, ApproachConfiguration.Normal, ApproachConfiguration.Flap1);
}
