/*
 * Lists and counts landing aircraft configuration records (Confl) held in an in-memory repository,
 * selected by aircraft and engine type plus up to eleven landing option enums. GetListAsync and
 * GetCountAsync share ApplyFilter, so the count equals the number of matching rows before the
 * list's Dynamic LINQ sort and skip-and-take paging. Each non-null argument demands an exact enum
 * match, and a null one leaves its option open.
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
/// Confl has no text field, so filterText is accepted and not applied.
/// </summary>
public class ConflRepository : InMemoryRepository<Confl, Guid>, IConflRepository
{
    public ConflRepository(IServiceProvider serviceProvider) : base(serviceProvider)
    {
    }

    /// <summary>
    /// With only the defaults, all Confl rows come back, newest CreationTime first.
    /// </summary>
    public virtual async Task<List<Confl>> GetListAsync(
        string? filterText = null,
        AcType? acType = null,
        EngineType? engineType = null,
        ApproachConfiguration? approachConfiguration = null,
        LandingConfiguration? landingConfiguration = null,
        AirConditioning? airConditioning = null,
        AntiIcing? antiIcing = null,
        GroundSpoilers? groundSpoilers = null,
        AntiSkid? antiSkid = null,
        LandingThrustReverseCredit? thrustReverseCredit = null,
        LandingLandingGearPosition? landingGearPosition = null,
        MelLandingGearPosition? melLandingGearPosition = null,
        LandingAutoBrakes? autoBrakes = null,
        MelBrake? melBrake = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default)
    {
        // filterText is dropped here. The enum arguments must reach ApplyFilter in its declared
        // order, because several share the same enum type and a swap would still compile. For
        // example, AntiSkid and AirConditioning are different types, but landingGearPosition and
        // melLandingGearPosition sit next to each other.
        var query = ApplyFilter(await GetQueryableAsync().ConfigureAwait(false), acType, engineType, approachConfiguration, landingConfiguration,
            airConditioning, antiIcing, groundSpoilers, antiSkid, thrustReverseCredit, landingGearPosition, melLandingGearPosition, autoBrakes, melBrake);
        // A sorting string must be valid Dynamic LINQ over Confl properties, such as
        // "ApproachConfiguration, LandingConfiguration desc".
        query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? "CreationTime desc" : sorting);
        // skipCount 10 with maxResultCount 10 returns the second page of ten.
        return query.PageBy(skipCount, maxResultCount).ToList();
    }

    /// <summary>
    /// Mirrors GetListAsync's filters with no sorting or paging, to count the full match set.
    /// </summary>
    public virtual async Task<long> GetCountAsync(
        string? filterText = null,
        AcType? acType = null,
        EngineType? engineType = null,
        ApproachConfiguration? approachConfiguration = null,
        LandingConfiguration? landingConfiguration = null,
        AirConditioning? airConditioning = null,
        AntiIcing? antiIcing = null,
        GroundSpoilers? groundSpoilers = null,
        AntiSkid? antiSkid = null,
        LandingThrustReverseCredit? thrustReverseCredit = null,
        LandingLandingGearPosition? landingGearPosition = null,
        MelLandingGearPosition? melLandingGearPosition = null,
        LandingAutoBrakes? autoBrakes = null,
        MelBrake? melBrake = null,
        CancellationToken cancellationToken = default)
    {
        // Uses the same argument order as the list call into ApplyFilter, then counts.
        return ApplyFilter(await GetQueryableAsync().ConfigureAwait(false), acType, engineType, approachConfiguration, landingConfiguration,
            airConditioning, antiIcing, groundSpoilers, antiSkid, thrustReverseCredit, landingGearPosition, melLandingGearPosition, autoBrakes, melBrake).LongCount();
    }

    /// <summary>
    /// Takes no filterText, because no Confl field is text-searched.
    /// </summary>
    protected virtual IQueryable<Confl> ApplyFilter(
        IQueryable<Confl> query,
        AcType? acType,
        EngineType? engineType,
        ApproachConfiguration? approachConfiguration,
        LandingConfiguration? landingConfiguration,
        AirConditioning? airConditioning,
        AntiIcing? antiIcing,
        GroundSpoilers? groundSpoilers,
        AntiSkid? antiSkid,
        LandingThrustReverseCredit? thrustReverseCredit,
        LandingLandingGearPosition? landingGearPosition,
        MelLandingGearPosition? melLandingGearPosition,
        LandingAutoBrakes? autoBrakes,
        MelBrake? melBrake)
    {
        // All active filters must hold together. For example, approachConfiguration Flap1 (2) and
        // landingConfiguration Flaps40 (3) keep only rows with both values. LandingGearPosition
        // and MelLandingGearPosition are two separate properties with two separate arguments.
        return query
            .WhereIf(acType.HasValue, e => e.AcType == acType)
            .WhereIf(engineType.HasValue, e => e.EngineType == engineType)
            .WhereIf(approachConfiguration.HasValue, e => e.ApproachConfiguration == approachConfiguration)
            .WhereIf(landingConfiguration.HasValue, e => e.LandingConfiguration == landingConfiguration)
            .WhereIf(airConditioning.HasValue, e => e.AirConditioning == airConditioning)
            .WhereIf(antiIcing.HasValue, e => e.AntiIcing == antiIcing)
            .WhereIf(groundSpoilers.HasValue, e => e.GroundSpoilers == groundSpoilers)
            .WhereIf(antiSkid.HasValue, e => e.AntiSkid == antiSkid)
            .WhereIf(thrustReverseCredit.HasValue, e => e.ThrustReverseCredit == thrustReverseCredit)
            .WhereIf(landingGearPosition.HasValue, e => e.LandingGearPosition == landingGearPosition)
            .WhereIf(melLandingGearPosition.HasValue, e => e.MelLandingGearPosition == melLandingGearPosition)
            .WhereIf(autoBrakes.HasValue, e => e.AutoBrakes == autoBrakes)
            .WhereIf(melBrake.HasValue, e => e.MelBrake == melBrake);
    }
}
