/*
 * Declares the domain contracts of this module: managers that read, create, update and delete
 * per-aircraft configuration records and hand back cached views of them; repositories that list
 * and count those records with optional filters, sorting and paging; a manager for aircraft
 * database records and their stored files; takeoff and landing performance managers; a case text
 * parser; and constant names for a lock and for settings. Most lookups are keyed by an AcType and
 * EngineType pair, and several also take an optional retrieveTime. Interfaces that extend ABP's
 * ITransientDependency are, by ABP convention, registered so each resolution gets a new
 * implementation instance.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using IxbeRio.ScapCommon.Scap;
using IxbeRio.ScapCommon.Scap.ScapInterface;
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapDrarevex.Scap;
using IxbeRio.ScapDrarevex.Scap.Data;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Services;
namespace IxbeRio.ScapDrarevex.Basis
{
    /// <summary>
    /// Manages aircraft database records together with the files stored for them; record lookups go
    /// by the AcType and EngineType pair, while file operations go by the record's Guid id and a
    /// file name.
    /// </summary>
    public interface IAircraftDatabaseManager : IDomainService, ITransientDependency
    {
        /// <summary>
        /// Finds the database record for one aircraft type and engine type pair.
        /// </summary>
        Task<AircraftDatabase> FindAsync(AcType acType, EngineType engineType);
        /// <summary>
        /// Returns the executable file content for the type pair as raw bytes; the repository's
        /// executableFile filter refers to the same file by name.
        /// </summary>
        Task<byte[]> GetExecutableFileBytesAsync(AcType acType, EngineType engineType);
        /// <summary>
        /// Returns the encoded zip package for the type pair as raw bytes, the in-memory
        /// counterpart of GetEncodeZipFilePathAsync below.
        /// </summary>
        Task<byte[]> GetEncodeZipFileBytesAsync(AcType acType, EngineType engineType);
        /// <summary>
        /// The local copy of the enabled database's data package, written from the stored blob when needed.
        /// </summary>
        Task<string> GetEncodeZipFilePathAsync(AcType acType, EngineType engineType);
        /// <summary>
        /// Removes every stored file under one record id at once, for example before the record
        /// itself is deleted.
        /// </summary>
        Task RemoveAllBlobsAsync(Guid aircraftDatabaseId);
        /// <summary>
        /// Stores bytes under the record id and file name; replacing an existing file is opt-in
        /// through overrideExisting, which defaults to false.
        /// </summary>
        Task SaveBlobAsync(Guid aircraftDatabaseId, string fileName, byte[] bytes, bool overrideExisting = false);
        /// <summary>
        /// Deletes a single stored file, addressed by the same id and file name pair used when
        /// saving it.
        /// </summary>
        Task DeleteBlobAsync(Guid aircraftDatabaseId, string fileName);
        /// <summary>
        /// Lets a caller check for a file before saving with overrideExisting left false or before
        /// deleting it.
        /// </summary>
        Task<bool> BlobExistsAsync(Guid aircraftDatabaseId, string fileName);
        /// <summary>
        /// Works on every record matching the type pair, unlike DisableOtherAircraftDatabases,
        /// which is addressed by one record id.
        /// </summary>
        Task DisableAircraftDatabases(AcType acType, EngineType engineType);
        /// <summary>
        /// 禁用除此之外的数据库配置
        /// </summary>
        Task DisableOtherAircraftDatabases(Guid aircraftDatabaseId);
    }
}
namespace IxbeRio.ScapDrarevex.Basis
{
    /// <summary>
    /// Adds filtered listing and counting to ABP's generic repository for AircraftDatabase records
    /// keyed by Guid.
    /// </summary>
    public interface IAircraftDatabaseRepository : IRepository<AircraftDatabase, Guid>
    {
        /// <summary>
        /// Every filter defaults to null; with maxResultCount at int.MaxValue and skipCount at 0 by
        /// default, a call without paging arguments asks for the whole result set.
        /// </summary>
        Task<List<AircraftDatabase>> GetListAsync(
            string? filterText = null,
            AcType? acType = null,
            EngineType? engineType = null,
            bool? isEnabled = null,
            string? executableFile = null,
            string? encodeZipFile = null,
            string? sorting = null,
            int maxResultCount = int.MaxValue,
            int skipCount = 0,
            CancellationToken cancellationToken = default
        );

        /// <summary>
        /// Takes the same filters as GetListAsync without sorting and paging, so a page and its
        /// total can be requested with matching filter arguments.
        /// </summary>
        Task<long> GetCountAsync(
            string? filterText = null,
            AcType? acType = null,
            EngineType? engineType = null,
            bool? isEnabled = null,
            string? executableFile = null,
            string? encodeZipFile = null,
            CancellationToken cancellationToken = default
        );
    }
}
namespace IxbeRio.ScapDrarevex.Scap
{
    /// <summary>
    /// Provides advanced per-aircraft item data keyed by a registration string rather than by the
    /// type pair.
    /// </summary>
    public interface IAdvancedAircraftScapItemManager : IDomainService, ITransientDependency
    {
        /// <summary>
        /// Returns cache items, not entities, for one registration and one array name.
        /// </summary>
        Task<List<Caching.AdvancedAircraftScapItemCacheItem>> GetAdvancedAircraftScapItems(string acReg, AdvancedScapArrayName arrayName);
    }
    /// <summary>
    /// Adds filtered listing and counting for AdvancedAircraftScapItem entities keyed by Guid.
    /// </summary>
    public interface IAdvancedAircraftScapItemRepository : IRepository<AdvancedAircraftScapItem, Guid>
    {
        /// <summary>
        /// Index, value, effective time and due time filters come in Min and Max pairs, so each can
        /// be bounded on one side by leaving the other side null.
        /// </summary>
        Task<List<AdvancedAircraftScapItem>> GetListAsync(
            string? filterText = null,
            string? acReg = null,
            AdvancedScapArrayName? arrayName = null,
            int? indexMin = null,
            int? indexMax = null,
            double? valueMin = null,
            double? valueMax = null,
            string? remark = null,
            DateTime? effectiveTimeMin = null,
            DateTime? effectiveTimeMax = null,
            DateTime? dueTimeMin = null,
            DateTime? dueTimeMax = null,
            string? sorting = null,
            int maxResultCount = int.MaxValue,
            int skipCount = 0,
            CancellationToken cancellationToken = default
        );

        /// <summary>
        /// Mirrors the GetListAsync filters without sorting and paging, so totals match the
        /// filtered list.
        /// </summary>
        Task<long> GetCountAsync(
            string? filterText = null,
            string? acReg = null,
            AdvancedScapArrayName? arrayName = null,
            int? indexMin = null,
            int? indexMax = null,
            double? valueMin = null,
            double? valueMax = null,
            string? remark = null,
            DateTime? effectiveTimeMin = null,
            DateTime? effectiveTimeMax = null,
            DateTime? dueTimeMin = null,
            DateTime? dueTimeMax = null,
            CancellationToken cancellationToken = default
        );
    }
}
namespace IxbeRio.ScapDrarevex.Scap
{
    /// <summary>
    /// Holds a shared lock name for calculations.
    /// </summary>
    public static class ScapDrarevexCalculationConsts
    {
        /// <summary>
        /// As a const, the value is copied into calling assemblies when they are compiled, so
        /// changing it requires rebuilding every assembly that uses it.
        /// </summary>
        public const string ScapCalcLock = "SCAP_DRAREVEX_CALC_LOCK";
    }
}
namespace IxbeRio.ScapDrarevex.Scap
{
    /// <summary>
    /// Implemented by types that can be converted into a TlpPointArr.
    /// </summary>
    public interface IToTlpPointArr
    {
        /// <summary>
        /// Produces the TlpPointArr form of the implementing object.
        /// </summary>
        TlpPointArr ToTlpPointArr();
    }
}
namespace IxbeRio.ScapDrarevex.Takeoff
{
    /// <summary>
    /// Manages takeoff configuration records per aircraft type and engine type.
    /// </summary>
    public interface IConfManager : IDomainService, ITransientDependency
    {
        /// <summary>
        /// The result is nullable, so callers must handle a missing configuration for the pair;
        /// retrieveTime defaults to null when not supplied.
        /// </summary>
        Task<Caching.ConfCacheItem?> GetConfAsync(AcType acType, EngineType engineType, DateTime? retrieveTime = null);
        /// <summary>
        /// The type pair is fixed at creation: UpdateAsync takes only the id and the option values,
        /// so the pair of an existing record cannot be changed through this interface.
        /// </summary>
        Task<Conf> CreateAsync(
            AcType acType, EngineType engineType,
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
            EngineOption engineOption
        );
        /// <summary>
        /// Replaces all option values of the record with the given id; every option argument is
        /// required.
        /// </summary>
        Task<Conf> UpdateAsync(
            Guid id,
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
            EngineOption engineOption
        );
        /// <summary>
        /// Deletes the takeoff configuration record with the given id.
        /// </summary>
        Task DeleteAsync(Guid id);
    }
    /// <summary>
    /// Adds filtered listing and counting for takeoff configuration entities keyed by Guid.
    /// </summary>
    public interface IConfRepository : IRepository<Conf, Guid>
    {
        /// <summary>
        /// One nullable filter per option of the configuration plus the type pair and free text,
        /// then sorting and paging with the same whole-set defaults as the other repositories.
        /// </summary>
        Task<List<Conf>> GetListAsync(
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
            CancellationToken cancellationToken = default
        );

        /// <summary>
        /// Same filters as GetListAsync without sorting and paging.
        /// </summary>
        Task<long> GetCountAsync(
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
            CancellationToken cancellationToken = default
        );
    }
}
namespace IxbeRio.ScapDrarevex.Landing
{
    /// <summary>
    /// Manages landing configuration records per aircraft type and engine type, in the same shape
    /// as the takeoff configuration manager.
    /// </summary>
    public interface IConflManager : IDomainService, ITransientDependency
    {
        /// <summary>
        /// A nullable result means no landing configuration was found for the pair; retrieveTime is
        /// optional.
        /// </summary>
        Task<Caching.ConflCacheItem?> GetConflAsync(AcType acType, EngineType engineType, DateTime? retrieveTime = null);
        /// <summary>
        /// AcType and EngineType are set only here; UpdateAsync has no parameters for them.
        /// </summary>
        Task<Confl> CreateAsync(
            AcType acType, EngineType engineType,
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
            MelBrake melBrake
        );
        /// <summary>
        /// Replaces every landing option of the record with the given id in a single call.
        /// </summary>
        Task<Confl> UpdateAsync(
            Guid id,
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
            MelBrake melBrake
        );
        /// <summary>
        /// Deletes the landing configuration record with the given id.
        /// </summary>
        Task DeleteAsync(Guid id);
    }
    /// <summary>
    /// Adds filtered listing and counting for landing configuration entities keyed by Guid.
    /// </summary>
    public interface IConflRepository : IRepository<Confl, Guid>
    {
        /// <summary>
        /// One nullable filter per landing option plus the type pair and free text; paging defaults
        /// cover the whole result set.
        /// </summary>
        Task<List<Confl>> GetListAsync(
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
            CancellationToken cancellationToken = default
        );

        /// <summary>
        /// Same filters as GetListAsync without sorting and paging.
        /// </summary>
        Task<long> GetCountAsync(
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
            CancellationToken cancellationToken = default
        );
    }
}
namespace IxbeRio.ScapDrarevex.Landing
{
    /// <summary>
    /// Produces the landing program options and the aircraft configuration objects used by the
    /// landing performance code.
    /// </summary>
    public interface ILandingManager : IDomainService, ITransientDependency
    {
        /// <summary>
        /// Besides the type pair, it accepts an optional registration, arrival time and retrieval
        /// time; any of them may be null, and the result itself may be null.
        /// </summary>
        Task<Scap.Landing.ScapLdgProgramOptions?> GetProgramOptionsAsync(
            AcType acType, EngineType engineType,
            string? acReg, DateTime? arrivalTime, DateTime? retrieveTime);
        /// <summary>
        /// Takes the same arguments as GetProgramOptionsAsync and returns the landing aircraft
        /// configuration, or null.
        /// </summary>
        Task<Scap.Landing.ScapLdgAircraftConfiguration?> GetAircraftConfigurationAsync(
            AcType acType, EngineType engineType,
            string? acReg, DateTime? arrivalTime, DateTime? retrieveTime);
        /// <summary>
        /// Synchronous mapping from the cache item type that IPoptlManager.GetPoptlAsync returns;
        /// Scap.Landing resolves relative to the enclosing IxbeRio.ScapDrarevex namespace.
        /// </summary>
        Scap.Landing.ScapLdgProgramOptions? MapToProgramOptions(IxbeRio.ScapDrarevex.Landing.Caching.PoptlCacheItem cacheItem);
        /// <summary>
        /// Synchronous mapping from the cache item type that IConflManager.GetConflAsync returns.
        /// </summary>
        Scap.Landing.ScapLdgAircraftConfiguration? MapToAircraftConfiguration(IxbeRio.ScapDrarevex.Landing.Caching.ConflCacheItem cacheItem);
    }
}
namespace IxbeRio.ScapDrarevex.Landing
{
    /// <summary>
    /// Manages landing program option records per aircraft type and engine type.
    /// </summary>
    public interface IPoptlManager : IDomainService, ITransientDependency
    {
        /// <summary>
        /// Returns the cached options for the pair, or null if there are none; retrieveTime is
        /// optional.
        /// </summary>
        Task<Caching.PoptlCacheItem?> GetPoptlAsync(
            AcType acType, EngineType engineType, DateTime? retrieveTime = null);
        /// <summary>
        /// The flags and selectedMaxComputationalWeightInKilograms are required, while the
        /// gradient, speed, factor, screen height and dv values are optional and default to null.
        /// </summary>
        Task<Poptl> CreateAsync(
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
            double? dv = null);
        /// <summary>
        /// Takes the same values as CreateAsync except the type pair, which stays as it was
        /// created.
        /// </summary>
        Task<Poptl> UpdateAsync(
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
            double? dv = null);
        /// <summary>
        /// Deletes the landing program option record with the given id.
        /// </summary>
        Task DeleteAsync(Guid id);
    }
    /// <summary>
    /// Adds filtered listing and counting for landing program option entities keyed by Guid; only
    /// the type pair and the enum flags can be filtered, not the numeric values.
    /// </summary>
    public interface IPoptlRepository : IRepository<Poptl, Guid>
    {
        /// <summary>
        /// Filters default to null, and the paging defaults return the whole result set.
        /// </summary>
        Task<List<Poptl>> GetListAsync(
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
            CancellationToken cancellationToken = default
        );

        /// <summary>
        /// Same filters as GetListAsync without sorting and paging.
        /// </summary>
        Task<long> GetCountAsync(
            string? filterText = null,
            AcType? acType = null,
            EngineType? engineType = null,
            SelectedMaxComputationalWeightFlag? selectedMaxComputationalWeightFlag = null,
            ForwardCenterOfGravityPositionLimitFlag? forwardCenterOfGravityPositionLimitFlag = null,
            ApproachClimbSpeedFlag? approachClimbSpeedFlag = null,
            LandingClimbSpeedFlag? landingClimbSpeedFlag = null,
            CancellationToken cancellationToken = default
        );
    }
}
namespace IxbeRio.ScapDrarevex.Takeoff
{
    /// <summary>
    /// Manages takeoff program option records per aircraft type and engine type.
    /// </summary>
    public interface IPoptManager : IDomainService, ITransientDependency
    {
        /// <summary>
        /// A nullable cache item; callers must handle a pair with no options.
        /// </summary>
        Task<Caching.PoptCacheItem?> GetPoptAsync(AcType acType, EngineType engineType, DateTime? retrieveTime = null);
        /// <summary>
        /// Choices, flags, alignment allowances in meters, the weight in kilograms and the TOGA
        /// time limit in minutes are required; the segment gradients, level-off height and thrust
        /// ratio are optional.
        /// </summary>
        Task<Popt> CreateAsync(
            AcType acType, EngineType engineType,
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
        );
        /// <summary>
        /// Updates every option of the record with the given id; the type pair cannot be changed
        /// here.
        /// </summary>
        Task<Popt> UpdateAsync(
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
        );
        /// <summary>
        /// Deletes the takeoff program option record with the given id.
        /// </summary>
        Task DeleteAsync(Guid id);
    }
}
namespace IxbeRio.ScapDrarevex.Scap.Parsers
{
    /// <summary>
    /// Internal, so it is visible only inside this assembly.
    /// </summary>
    internal interface IScapCaseTextDeserializer
    {
        /// <summary>
        /// Builds a ScapCase from its whole text form in a single call.
        /// </summary>
        ScapCase Parse(string text);
    }
}
namespace IxbeRio.ScapDrarevex.Scap.Takeoff
{
    /// <summary>
    /// 起飞性能计算方法接口
    /// </summary>
    public interface IScapToManager : IScapManager<ScapTo>, ITransientDependency
    {
        /// <summary>
        /// 批量生成起飞性能数据
        /// </summary>
        Task<ScapTo[]> MapToScapTosAsync(ScapToInput input, List<DrarevexQfuWithObstacleData> items);
    }
}
namespace IxbeRio.ScapDrarevex.Scap.Landing
{
    /// <summary>
    /// 降落性能计算方法
    /// </summary>
    public interface IScapLdgManager : IScapManager<ScapLdg>, ITransientDependency
    {
        /// <summary>
        /// 批量生成降落性能数据
        /// </summary>
        Task<ScapLdg[]> MapToScapLdgsAsync(ScapLdgInput input, List<DrarevexQfuItem> items);
    }
}
namespace IxbeRio.ScapDrarevex.Settings
{
    public static class ScapDrarevexSettings
    {
        /// <summary>
        /// Every setting key below is built as Prefix plus a dot plus a name, so "ScapDrarevex" +
        /// ".MaxCrossWindComponentInKt" gives "ScapDrarevex.MaxCrossWindComponentInKt"; changing
        /// Prefix changes every key and leaves stored values unread.
        /// </summary>
        public const string Prefix = "ScapDrarevex";

        /// <summary>
        /// The stored key ends in MaxHeadWindComponentInKt, without the word Value that the
        /// constant's name has, so search stored settings by the key string rather than by the
        /// constant name.
        /// </summary>
        public const string MaxHeadWindComponentValueInKt = Prefix + ".MaxHeadWindComponentInKt";

        /// <summary>
        /// Paired with the head wind limit above; a boolean-named setting for whether calculation
        /// may go ahead when that limit is exceeded.
        /// </summary>
        public const string AllowCalculateWhenSurpassMaxHeadWind = Prefix + ".AllowCalculateWhenSurpassMaxHeadWind";

        /// <summary>
        /// The key likewise drops Value and ends in MaxTailWindComponentInKt.
        /// </summary>
        public const string MaxTailWindComponentValueInKt = Prefix + ".MaxTailWindComponentInKt";

        /// <summary>
        /// Paired with the tail wind limit above, in the same way as the head wind pair.
        /// </summary>
        public const string AllowCalculateWhenSurpassMaxTailWind = Prefix + ".AllowCalculateWhenSurpassMaxTailWind";

        /// <summary>
        /// Here the constant name and the key suffix match: MaxCrossWindComponentInKt.
        /// </summary>
        public const string MaxCrossWindComponentInKt = Prefix + ".MaxCrossWindComponentInKt";

        /// <summary>
        /// Paired with the cross wind limit above, in the same way as the other wind pairs.
        /// </summary>
        public const string AllowCalculateWhenSurpassMaxCrossWind = Prefix + ".AllowCalculateWhenSurpassMaxCrossWind";

        /// <summary>
        /// A single key built from the same prefix; as with every constant here, its value is
        /// copied into callers when they are compiled.
        /// </summary>
        public const string UseConservativeWind = Prefix + ".UseConservativeWind";
    }
}
