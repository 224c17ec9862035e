/*
 * Declares the takeoff domain service that yields program options and aircraft configuration for
 * one aircraft from its type, engine, registration and two optional times. Two synchronous methods
 * turn cached items into the same result types.
 */
using System;
using System.Threading.Tasks;

using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapDrarevex.Scap.Takeoff;
using IxbeRio.ScapDrarevex.Takeoff.Caching;
using IxbeRio.ScapDrarevex.Workspace;

using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Services;

namespace IxbeRio.ScapDrarevex.Takeoff;

/// <summary>
/// ABP registers ITransientDependency types by convention and hands out a new instance on each
/// resolution.
/// </summary>
public interface ITakeoffManager :
    IDomainService, ITransientDependency
{
    Task<ScapToProgramOptions> GetProgramOptionsAsync(
        AcType acType, EngineType engineType,
        string acReg,
        DateTime? departureTime, DateTime? retrieveTime);

    Task<ScapToAircraftConfiguration> GetAircraftConfigurationAsync(
        AcType acType, EngineType engineType,
        string acReg,
        DateTime? departureTime, DateTime? retrieveTime);

    ScapToProgramOptions MapToProgramOptions(PoptCacheItem cacheItem);

    ScapToAircraftConfiguration MapToAircraftConfiguration(ConfCacheItem cacheItem);
}
