/*
 * Registers AutoMapper maps that turn takeoff option and aircraft configuration records (Popt,
 * Conf), their snapshots and their cache items into the ScapTo domain objects and back, plus one
 * map from runway QFU items to runway data. Data from Popt, Conf and cache items reaches the
 * domain types through their constructors, with each value tagged with a fixed unit such as
 * meters, feet, kilograms or minutes. Going from domain objects back to cache items, each value is
 * converted into those same units. Because of this, the cache item to domain maps can keep tagging
 * the values with the same fixed units.
 */
using IxbeRio.ScapDrarevex.Scap.Data;
using IxbeRio.ScapDrarevex.Scap.Takeoff;
using IxbeRio.ScapDrarevex.Takeoff;
using IxbeRio.ScapDrarevex.Takeoff.Caching;
using AutoMapper;
using Volo.Abp.AutoMapper;
using IxbeRio.ScapCommon.Extensions;

namespace IxbeRio.ScapDrarevex.AutoMappers;

/// <summary>
/// All maps are registered in the constructor, and they take effect only once the profile is added
/// to a mapper configuration.
/// </summary>
public class ScapToAutoMapperProfile : AutoMapper.Profile
{
    public ScapToAutoMapperProfile()
    {
        // MemberList.None stops configuration validation from requiring every destination member
        // to be mapped, so the constructor call is the main way values get in. The unit arguments
        // record what the InMeters, InFeet, InKilograms and InMinutes source fields already hold;
        // nothing is converted here.
        this.CreateMap<Popt, ScapToProgramOptions>(MemberList.None)
                .ConstructUsing(src => new ScapToProgramOptions(
                    src.V1VrChoice,
                    src.V2VsChoice,
                    src.RunwayEndScreenHeightInFeet,
                    src.ExtendedSecondSegmentFlag,
                    src.AlignmentAllowanceForToraTodaInMeters,
                    src.AlignmentAllowanceForAsdaInMeters,
                    ScapCommon.Scap.DistanceUnit.Meter,
                    src.FixedGrossLevelOffHeightFlag,
                    src.LowestLimitGrossLevelOffHeightInFeet,
                    ScapCommon.Scap.AltitudeUnit.Foot,
                    src.SelectedMaxComputationalWeightFlag,
                    src.SelectedMaxComputationalWeightInKilograms,
                    ScapCommon.Scap.WeightUnit.Kilogram,
                    src.TogaTimeLimitInMinutes,
                    ScapCommon.Scap.TimeUnit.Minute,
                    src.ForwardCenterOfGravityPositionLimitFlag,
                    src.SecondSegmentGradientInPercent,
                    src.AlignmentAllowanceLineUpFlag,
                    src.ThrustReducedOrMaxRatio,
                    src.FourthSegmentGradientInPercent,
                    src.FirstSegmentGradientInPercent
                ));

        // The snapshot names its key PoptId while the cache item names it Id, so the key must be
        // mapped explicitly; the other members match by name.
        this.CreateMap<PoptSnapshot, PoptCacheItem>()
            .ForMember(dest => dest.Id, opt => opt.MapFrom(src => src.PoptId));

        // Configuration fields pass through to the constructor unchanged in this order; swapping
        // two arguments of the same type would compile but mislabel settings.
        this.CreateMap<Conf, ScapToAircraftConfiguration>(MemberList.None)
            .ConstructUsing(src => new ScapToAircraftConfiguration(
                src.TakeoffConfiguration,
                src.AirConditioning,
                src.AntiIcing,
                src.AntiSkid,
                src.ThrustReverseCredit,
                src.MelLandingGearPosition,
                src.LandingGearPosition,
                src.AutoBrakes,
                src.MelBrake,
                src.EngineFailure,
                src.EngineOption
            ));

        // Like the Popt snapshot map, ConfId is copied into the cache item's Id.
        this.CreateMap<ConfSnapshot, ConfCacheItem>()
            .ForMember(dest => dest.Id, opt => opt.MapFrom(src => src.ConfId));


        // This mirrors the Popt map above, so a cache item gives the same domain object as the
        // record it came from, provided its stored values are in the units named here.
        this.CreateMap<PoptCacheItem, ScapToProgramOptions>(MemberList.None)
            .ConstructUsing(src => new ScapToProgramOptions(
                    src.V1VrChoice,
                    src.V2VsChoice,
                    src.RunwayEndScreenHeightInFeet,
                    src.ExtendedSecondSegmentFlag,
                    src.AlignmentAllowanceForToraTodaInMeters,
                    src.AlignmentAllowanceForAsdaInMeters,
                    ScapCommon.Scap.DistanceUnit.Meter,
                    src.FixedGrossLevelOffHeightFlag,
                    src.LowestLimitGrossLevelOffHeightInFeet,
                    ScapCommon.Scap.AltitudeUnit.Foot,
                    src.SelectedMaxComputationalWeightFlag,
                    src.SelectedMaxComputationalWeightInKilograms,
                    ScapCommon.Scap.WeightUnit.Kilogram,
                    src.TogaTimeLimitInMinutes,
                    ScapCommon.Scap.TimeUnit.Minute,
                    src.ForwardCenterOfGravityPositionLimitFlag,
                    src.SecondSegmentGradientInPercent,
                    src.AlignmentAllowanceLineUpFlag,
                    src.ThrustReducedOrMaxRatio,
                    src.FourthSegmentGradientInPercent,
                    src.FirstSegmentGradientInPercent
                ));

        // This is the reverse of the map above: the cache item's Id is left untouched, and each
        // measured value is converted from the domain object's chosen unit into the fixed cache
        // unit. The two nullable limits are checked first, so a null
        // LowestLimitGrossLevelOffHeight gives a null LowestLimitGrossLevelOffHeightInFeet without
        // calling ConvertFromTo. The segment gradients are copied as they are, with no unit
        // conversion.
        this.CreateMap<ScapToProgramOptions, PoptCacheItem>()
            .Ignore(x => x.Id)
            .ForMember(dest => dest.AlignmentAllowanceForToraTodaInMeters, opt => opt.MapFrom(src => src.AlignmentAllowanceForToraToda.ConvertFromTo(src.Unit.Distance, ScapCommon.Scap.DistanceUnit.Meter)))
            .ForMember(dest => dest.AlignmentAllowanceForAsdaInMeters, opt => opt.MapFrom(src => src.AlignmentAllowanceForAsda.ConvertFromTo(src.Unit.Distance, ScapCommon.Scap.DistanceUnit.Meter)))
            .ForMember(dest => dest.LowestLimitGrossLevelOffHeightInFeet, opt => opt.MapFrom(src => src.LowestLimitGrossLevelOffHeight != null ? src.LowestLimitGrossLevelOffHeight.Value.ConvertFromTo(src.Unit.Altitude, ScapCommon.Scap.AltitudeUnit.Foot) : (double?)null))
            .ForMember(dest => dest.SelectedMaxComputationalWeightInKilograms, opt => opt.MapFrom(src => src.SelectedMaxComputationalWeight != null ? src.SelectedMaxComputationalWeight.Value.ConvertFromTo(src.Unit.Weight, ScapCommon.Scap.WeightUnit.Kilogram) : (double?)null))
            .ForMember(dest => dest.TogaTimeLimitInMinutes, opt => opt.MapFrom(src => src.TogaTimeLimit.ConvertFromTo(src.Unit.Time, ScapCommon.Scap.TimeUnit.Minute)))
            .ForMember(dest => dest.SecondSegmentGradientInPercent, opt => opt.MapFrom(src => src.SecondSegmentGradientValue))
            .ForMember(dest => dest.FourthSegmentGradientInPercent, opt => opt.MapFrom(src => src.FourthSegmentGradientValue))
            .ForMember(dest => dest.FirstSegmentGradientInPercent, opt => opt.MapFrom(src => src.FirstSegmentGradientValue));


        // Mirrors the Conf map, building the domain configuration from cached fields in the same
        // constructor order.
        this.CreateMap<ConfCacheItem, ScapToAircraftConfiguration>(MemberList.None)
            .ConstructUsing(src => new ScapToAircraftConfiguration(
                src.TakeoffConfiguration,
                src.AirConditioning,
                src.AntiIcing,
                src.AntiSkid,
                src.ThrustReverseCredit,
                src.MelLandingGearPosition,
                src.LandingGearPosition,
                src.AutoBrakes,
                src.MelBrake,
                src.EngineFailure,
                src.EngineOption
            ));
        // Id is ignored because the domain configuration has no matching key, and the caller
        // assigns it.
        this.CreateMap<ScapToAircraftConfiguration, ConfCacheItem>()
            .Ignore(x => x.Id);

        // These two maps have no explicit member rules, so they rely only on name matching and do
        // no unit conversion, unlike the maps that go through the domain types.
        this.CreateMap<Popt, PoptCacheItem>();
        this.CreateMap<Conf, ConfCacheItem>();

        // The runway name is the runway identifier followed by Ident, with no separator. Distances
        // are always tagged as meters, the elevation as feet, and the data type is always Planned.
        this.CreateMap<DrarevexQfuItem, ScapToRunwayData>(MemberList.None)
            .ConstructUsing(src => new ScapToRunwayData(
                    $"{src.RunwayIdentifier}{src.Ident}",
                    src.ThresholdElevationInFeet,
                    ScapCommon.Scap.RunwayDataType.Planned,
                    src.ToraInMeters,
                    src.AsdaInMeters,
                    src.TodaInMeters,
                    src.SlopeInPercent,
                    src.EntryAngle ?? AirportManagement.AirportInformation.EntryAngle.Main,
                    ScapCommon.Scap.AltitudeUnit.Foot,
                    ScapCommon.Scap.DistanceUnit.Meter
                )
                {
                    RunwayId = src.RunwayId,
                    QfuId = src.QfuId
                });
    }
}
