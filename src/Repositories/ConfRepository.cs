/*
 * Lists and counts takeoff aircraft configuration records (Conf) held in an in-memory repository,
 * selected by aircraft and engine type plus up to twelve option enums. GetListAsync and
 * GetCountAsync both run the same ApplyFilter, so a count agrees with the list before its Dynamic
 * LINQ sort and paging. Each filter is an exact match on one enum value, and any null argument
 * leaves that option unconstrained.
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
/// Conf has no text field, so filterText is accepted and not applied.
/// </summary>
public class ConfRepository : InMemoryRepository<Conf, Guid>, IConfRepository
{
    public ConfRepository(IServiceProvider serviceProvider) : base(serviceProvider)
    {
    }

    /// <summary>
    /// Defaults return every record, newest CreationTime first, in one page of up to int.MaxValue
    /// rows.
    /// </summary>
    public virtual async Task<List<Conf>> GetListAsync(
        string? filterText = null,
        AcType? acType = null,
        EngineType? engineType = null,
        TakeoffConfiguration? takeoffConfiguration = null,
        AirConditioning? airConditioning = null,
        AntiIcing? antiIcing = null,
        AntiSkid? antiSkid = null,
        TakeoffThrustReverseCredit? thrustReverseCredit = null,
        MelLandingGearPosition? melLandingGear = null,
        TakeoffLandingGearPosition? landingGearPosition = null,
        TakeoffAutoBrakes? autoBrakes = null,
        MelBrake? melBrake = null,
        EngineFailure? engineFailure = null,
        EngineOption? engineOption = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default)
    {
        // The filterText argument is not passed on. Every other argument goes to ApplyFilter in
        // the order ApplyFilter declares it, so adding an option means adding it at the same place
        // in both methods and in GetCountAsync.
        var query = ApplyFilter(await GetQueryableAsync().ConfigureAwait(false), acType, engineType, takeoffConfiguration, airConditioning,
            antiIcing, antiSkid, thrustReverseCredit, melLandingGear, landingGearPosition, autoBrakes, melBrake, engineFailure, engineOption);
        // Custom sorting text is parsed by Dynamic LINQ and must name Conf properties, for example
        // "TakeoffConfiguration desc".
        query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? "CreationTime desc" : sorting);
        // PageBy skips skipCount rows and then takes at most maxResultCount.
        return query.PageBy(skipCount, maxResultCount).ToList();
    }

    /// <summary>
    /// Same parameters as GetListAsync without sorting or paging, so it gives the total for a paged
    /// Conf list.
    /// </summary>
    public virtual async Task<long> GetCountAsync(
        string? filterText = null,
        AcType? acType = null,
        EngineType? engineType = null,
        TakeoffConfiguration? takeoffConfiguration = null,
        AirConditioning? airConditioning = null,
        AntiIcing? antiIcing = null,
        AntiSkid? antiSkid = null,
        TakeoffThrustReverseCredit? thrustReverseCredit = null,
        MelLandingGearPosition? melLandingGear = null,
        TakeoffLandingGearPosition? landingGearPosition = null,
        TakeoffAutoBrakes? autoBrakes = null,
        MelBrake? melBrake = null,
        EngineFailure? engineFailure = null,
        EngineOption? engineOption = null,
        CancellationToken cancellationToken = default)
    {
        // Counts with the same filter chain the list uses.
        return ApplyFilter(await GetQueryableAsync().ConfigureAwait(false), acType, engineType, takeoffConfiguration, airConditioning,
            antiIcing, antiSkid, thrustReverseCredit, melLandingGear, landingGearPosition, autoBrakes, melBrake, engineFailure, engineOption).LongCount();
    }

    protected virtual IQueryable<Conf> ApplyFilter(
        IQueryable<Conf> query,
        AcType? acType,
        EngineType? engineType,
        TakeoffConfiguration? takeoffConfiguration,
        AirConditioning? airConditioning,
        AntiIcing? antiIcing,
        AntiSkid? antiSkid,
        TakeoffThrustReverseCredit? thrustReverseCredit,
        MelLandingGearPosition? melLandingGear,
        TakeoffLandingGearPosition? landingGearPosition,
        TakeoffAutoBrakes? autoBrakes,
        MelBrake? melBrake,
        EngineFailure? engineFailure,
        EngineOption? engineOption)
    {
        // The filters combine with AND; for example, acType B737Xwb_800 with autoBrakes Off keeps
        // only that type's rows whose AutoBrakes is 0. Because Disarm is an alias of Off, passing
        // Disarm selects the same rows. melLandingGear is compared with MelLandingGearPosition and
        // thrustReverseCredit with ThrustReverseCredit, so a parameter name does not always match
        // its property name.
        return query
            .WhereIf(acType.HasValue, e => e.AcType == acType)
            .WhereIf(engineType.HasValue, e => e.EngineType == engineType)
            .WhereIf(takeoffConfiguration.HasValue, e => e.TakeoffConfiguration == takeoffConfiguration)
            .WhereIf(airConditioning.HasValue, e => e.AirConditioning == airConditioning)
            .WhereIf(antiIcing.HasValue, e => e.AntiIcing == antiIcing)
            .WhereIf(antiSkid.HasValue, e => e.AntiSkid == antiSkid)
            .WhereIf(thrustReverseCredit.HasValue, e => e.ThrustReverseCredit == thrustReverseCredit)
            .WhereIf(melLandingGear.HasValue, e => e.MelLandingGearPosition == melLandingGear)
            .WhereIf(landingGearPosition.HasValue, e => e.LandingGearPosition == landingGearPosition)
            .WhereIf(autoBrakes.HasValue, e => e.AutoBrakes == autoBrakes)
            .WhereIf(melBrake.HasValue, e => e.MelBrake == melBrake)
            .WhereIf(engineFailure.HasValue, e => e.EngineFailure == engineFailure)
            .WhereIf(engineOption.HasValue, e => e.EngineOption == engineOption);
    }
}
