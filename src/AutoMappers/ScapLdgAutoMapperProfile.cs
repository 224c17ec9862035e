/*
 * Registers the AutoMapper maps that move landing program options, aircraft configuration and
 * runway data between stored entities, snapshots, cache items and the landing computation's input
 * types. Stored and cached values keep fixed units (kilograms, knots, feet), so maps into the
 * computation types attach those units as constants, and the map back into the option cache item
 * converts each unit-bearing value into them. Constructor-only input types are built through
 * ConstructUsing, while cache items are filled by matching member names. Id on the cache items
 * comes only from the snapshot maps, which read the snapshot's own id property.
 */
using AutoMapper;
using IxbeRio.ScapCommon.Extensions;
using IxbeRio.ScapDrarevex.Landing;
using IxbeRio.ScapDrarevex.Landing.Caching;
using IxbeRio.ScapDrarevex.Scap.Data;
using IxbeRio.ScapDrarevex.Scap.Landing;
using Volo.Abp.AutoMapper;

namespace IxbeRio.ScapDrarevex.AutoMappers
{
    public class ScapLdgAutoMapperProfile : Profile
    {
        /// <summary>
        /// All maps are registered when the profile is constructed, so each one exists once the
        /// profile is added to the mapper configuration.
        /// </summary>
        public ScapLdgAutoMapperProfile()
        {
            // MemberList.None turns off configuration validation for this map, because the options
            // object is fully built through its constructor. The weight, speed and height units
            // are fixed here because the entity's properties already hold kilograms, knots and
            // feet.
            CreateMap<Poptl, ScapLdgProgramOptions>(MemberList.None)
                .ConstructUsing(src =>
                    new ScapLdgProgramOptions(
                        selectedMaxComputationalWeightFlag: src.SelectedMaxComputationalWeightFlag,
                        selectedMaxComputationalWeight: src.SelectedMaxComputationalWeightInKilograms,
                        selectedMaxComputationalWeightUnit: ScapCommon.Scap.WeightUnit.Kilogram,
                        forwardCenterOfGravityPositionLimitFlag: src.ForwardCenterOfGravityPositionLimitFlag,
                        thresholdSpeedValue: src.ThresholdSpeedFactor,
                        thresholdSpeedUnit: ScapCommon.Scap.SpeedUnit.Kt,
                        approachClimbGrossGradientValue: src.ApproachClimbGrossGradientInPercent,
                        approachClimbSpeedFlag: src.ApproachClimbSpeedFlag,
                        approachClimbSpeedValue: src.ApproachClimbSpeedValueInKt,
                        approachClimbSpeedUnit: ScapCommon.Scap.SpeedUnit.Kt,
                        landingClimbGrossGradientValue: src.LandingClimbGrossGradientInPercent,
                        landingClimbSpeedFlag: src.LandingClimbSpeedFlag,
                        landingClimbSpeedValue: src.LandingClimbSpeedValueInKt,
                        landingClimbSpeedUnit: ScapCommon.Scap.SpeedUnit.Kt,
                        runwayEndScreenHeight: src.RunwayEndScreenHeightInFeet,
                        runwayEndScreenHeightUnit: ScapCommon.Scap.AltitudeUnit.Feet,
                        dv: src.Dv
                    ));

            // The snapshot carries its key as PoptlId, so it is mapped explicitly onto the cache
            // item's Id; the other members match by name.
            CreateMap<PoptlSnapshot, PoptlCacheItem>()
                .ForMember(dest => dest.Id, opt => opt.MapFrom(src => src.PoptlId));

            // Each configuration value is passed to the constructor unchanged; no unit applies to
            // these members.
            CreateMap<Confl, ScapLdgAircraftConfiguration>(MemberList.None)
                .ConstructUsing(src =>
                    new ScapLdgAircraftConfiguration(
                        approachConfiguration: src.ApproachConfiguration,
                        landingConfiguration: src.LandingConfiguration,
                        airConditioning: src.AirConditioning,
                        antiIcing: src.AntiIcing,
                        groundSpoilers: src.GroundSpoilers,
                        antiSkid: src.AntiSkid,
                        thrustReverseCredit: src.ThrustReverseCredit,
                        landingGearPosition: src.LandingGearPosition,
                        melLandingGearPosition: src.MelLandingGearPosition,
                        autoBrakes: src.AutoBrakes,
                        melBrake: src.MelBrake
                    ));

            // Same Id handling as the option snapshot map, using ConflId as the key.
            CreateMap<ConflSnapshot, ConflCacheItem>()
                .ForMember(dest => dest.Id, opt => opt.MapFrom(src => src.ConflId));

            // Mirrors the entity map so that options rebuilt from the cache carry the same fixed
            // units as options built from the stored entity.
            CreateMap<PoptlCacheItem, ScapLdgProgramOptions>(MemberList.None)
                .ConstructUsing(src =>
                    new ScapLdgProgramOptions(
                        selectedMaxComputationalWeightFlag: src.SelectedMaxComputationalWeightFlag,
                        selectedMaxComputationalWeight: src.SelectedMaxComputationalWeightInKilograms,
                        selectedMaxComputationalWeightUnit: ScapCommon.Scap.WeightUnit.Kilogram,
                        forwardCenterOfGravityPositionLimitFlag: src.ForwardCenterOfGravityPositionLimitFlag,
                        thresholdSpeedValue: src.ThresholdSpeedFactor,
                        thresholdSpeedUnit: ScapCommon.Scap.SpeedUnit.Kt,
                        approachClimbGrossGradientValue: src.ApproachClimbGrossGradientInPercent,
                        approachClimbSpeedFlag: src.ApproachClimbSpeedFlag,
                        approachClimbSpeedValue: src.ApproachClimbSpeedValueInKt,
                        approachClimbSpeedUnit: ScapCommon.Scap.SpeedUnit.Kt,
                        landingClimbGrossGradientValue: src.LandingClimbGrossGradientInPercent,
                        landingClimbSpeedFlag: src.LandingClimbSpeedFlag,
                        landingClimbSpeedValue: src.LandingClimbSpeedValueInKt,
                        landingClimbSpeedUnit: ScapCommon.Scap.SpeedUnit.Kt,
                        runwayEndScreenHeight: src.RunwayEndScreenHeightInFeet,
                        runwayEndScreenHeightUnit: ScapCommon.Scap.AltitudeUnit.Feet,
                        dv: src.Dv
                    ));

            // Id is ignored because the options object has no key. Unit-bearing values are
            // converted from the unit recorded in src.Unit into the cache's fixed units, so a
            // later map back through the PoptlCacheItem map gives the same quantity with kilogram,
            // knot or foot units attached. A null value stays null instead of being converted.
            // ThresholdSpeedValue and the two gross gradients are copied as they are, with no unit
            // conversion.
            CreateMap<ScapLdgProgramOptions, PoptlCacheItem>()
                .Ignore(x => x.Id)
                .ForMember(dest => dest.SelectedMaxComputationalWeightInKilograms,
                    opt => opt.MapFrom(
                        src => src.SelectedMaxComputationalWeight != null
                            ? src.SelectedMaxComputationalWeight.Value.ConvertFromTo(
                                src.Unit.Weight, ScapCommon.Scap.WeightUnit.Kilogram)
                            : (double?) null))
                .ForMember(dest => dest.ThresholdSpeedFactor,
                    opt => opt.MapFrom(src => src.ThresholdSpeedValue))
                .ForMember(dest => dest.ApproachClimbGrossGradientInPercent,
                    opt => opt.MapFrom(src => src.ApproachClimbGrossGradientValue))
                .ForMember(dest => dest.ApproachClimbSpeedValueInKt,
                    opt => opt.MapFrom(
                        src => src.ApproachClimbSpeedValue != null
                            ? src.ApproachClimbSpeedValue.Value.ConvertFromTo(
                                src.Unit.Speed, ScapCommon.Scap.SpeedUnit.Kt)
                            : (double?) null))
                .ForMember(dest => dest.LandingClimbGrossGradientInPercent,
                    opt => opt.MapFrom(src => src.LandingClimbGrossGradientValue))
                .ForMember(dest => dest.LandingClimbSpeedValueInKt,
                    opt => opt.MapFrom(
                        src => src.LandingClimbSpeedValue != null
                            ? src.LandingClimbSpeedValue.Value.ConvertFromTo(
                                src.Unit.Speed, ScapCommon.Scap.SpeedUnit.Kt)
                            : (double?) null))
                .ForMember(dest => dest.RunwayEndScreenHeightInFeet,
                    opt => opt.MapFrom(
                        src => src.RunwayEndScreenHeight != null
                            ? src.RunwayEndScreenHeight.Value.ConvertFromTo(
                                src.Unit.Altitude, ScapCommon.Scap.AltitudeUnit.Feet)
                            : (double?) null));

            // Counterpart of the Confl map, used when the configuration is read from the cache
            // instead of from the entity.
            CreateMap<ConflCacheItem, ScapLdgAircraftConfiguration>(MemberList.None)
                .ConstructUsing(src =>
                    new ScapLdgAircraftConfiguration(
                        approachConfiguration: src.ApproachConfiguration,
                        landingConfiguration: src.LandingConfiguration,
                        airConditioning: src.AirConditioning,
                        antiIcing: src.AntiIcing,
                        groundSpoilers: src.GroundSpoilers,
                        antiSkid: src.AntiSkid,
                        thrustReverseCredit: src.ThrustReverseCredit,
                        landingGearPosition: src.LandingGearPosition,
                        melLandingGearPosition: src.MelLandingGearPosition,
                        autoBrakes: src.AutoBrakes,
                        melBrake: src.MelBrake
                    ));

            // Only Id needs special handling; the configuration has no key, and the remaining
            // members match the cache item by name.
            CreateMap<ScapLdgAircraftConfiguration, ConflCacheItem>()
                .Ignore(x => x.Id);

            // Filled purely by matching member names, so a renamed entity or cache property is
            // silently left unmapped rather than failing here.
            CreateMap<Poptl, PoptlCacheItem>();

            // Same name-based mapping as the option entity, applied to the configuration entity.
            CreateMap<Confl, ConflCacheItem>();

            // The runway identification joins RunwayIdentifier and Ident with no separator, so
            // "27" and "R" give "27R". A missing LDA becomes 0 instead of null. Distances are
            // tagged as meters and elevation as feet to match the source properties. RunwayId and
            // QfuId are set in the object initializer after the constructor runs, keeping the
            // links to the source records.
            CreateMap<DrarevexQfuItem, ScapLdgRunwayData>(MemberList.None)
                .ConstructUsing(src =>
                    new ScapLdgRunwayData(
                        runwayIdentification: $"{src.RunwayIdentifier}{src.Ident}",
                        elevation: src.ThresholdElevationInFeet,
                        lda: src.LdaInMeters ?? 0,
                        runwaySlope: src.SlopeInPercent,
                        distanceUnit: IxbeRio.ScapCommon.Scap.DistanceUnit.Meter,
                        elevationUnit: IxbeRio.ScapCommon.Scap.AltitudeUnit.Feet
                    )
                    {
                        RunwayId = src.RunwayId,
                        QfuId = src.QfuId
                    }
                );
        }
    }
}
