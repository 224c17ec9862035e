/*
 * CaseSetup stores one set of B737/CFM options and configuration through the four managers and
 * builds inputs and runways. The test classes map these to takeoff and landing cases. They check
 * the wind components per runway bearing, the choice of the assumed temperature, and registration
 * items chosen by their validity window. They also check that cases built in one call share no
 * part. Values are read back through ToScapCase, the written form, which can differ from the
 * in-memory components once wind limits apply.
 */
using IxbeRio.ScapCommon.Extensions;
using IxbeRio.ScapCommon.Scap;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapDrarevex.Landing;
using IxbeRio.ScapDrarevex.Scap;
using IxbeRio.ScapDrarevex.Scap.Data;
using IxbeRio.ScapDrarevex.Scap.Landing;
using IxbeRio.ScapDrarevex.Scap.Takeoff;
using IxbeRio.ScapDrarevex.Takeoff;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace IxbeRio.ScapDrarevex;

/// <summary>Stores B737/CFM options and configuration through the managers; builds inputs and reads written cases.</summary>
internal static class CaseSetup
{
    /// <summary>
    /// Stored rows and inputs all use this pair, so the managers find the stored rows when mapping.
    /// </summary>
    private const AcType Ac = AcType.B737Xwb_800;
    private const EngineType Eng = EngineType.Cfm;

    /// <summary>
    /// The 50000 passed here is what item 24 of POPT reads when nothing overrides it.
    /// </summary>
    public static async Task StoreTakeoffAsync(IServiceProvider services, AntiIcing antiIcing = AntiIcing.Off)
    {
        await services.GetRequiredService<IPoptManager>().CreateAsync(Ac, Eng, V1VrChoice.Configured, V2VsChoice.Both,
            RunwayEndScreenHeightInFeet.Ft35OrAbove, ExtendedSecondSegmentFlag.NotUsed, 0, 0, FixedGrossLevelOffHeightFlag.NotConcerned,
            SelectedMaxComputationalWeightFlag.Configured, 50000, 0, ForwardCenterOfGravityPositionLimitFlag.NotUsed,
            AlignmentAllowanceLineUpFlag.NotUsed, 400);
        await services.GetRequiredService<IConfManager>().CreateAsync(Ac, Eng, TakeoffConfiguration.Conf1, AirConditioning.On,
            antiIcing, AntiSkid.Off, TakeoffThrustReverseCredit.Max, MelLandingGearPosition.Up, TakeoffLandingGearPosition.Down,
            TakeoffAutoBrakes.Disarm, MelBrake.UpTo2, EngineFailure.Min, EngineOption.No);
    }

    /// <summary>
    /// approachClimbSpeed defaults to 1.4, which POPTL item 20 reads. The 1.23 argument is what
    /// POPTL item 24 reads when no registration item applies.
    /// </summary>
    public static async Task StoreLandingAsync(IServiceProvider services, AntiIcing antiIcing = AntiIcing.Off,
        LandingConfiguration landing = LandingConfiguration.NA, ApproachConfiguration approach = ApproachConfiguration.NA,
        double approachClimbSpeed = 1.4)
    {
        await services.GetRequiredService<IPoptlManager>().CreateAsync(Ac, Eng, SelectedMaxComputationalWeightFlag.Configured, 50000,
            ForwardCenterOfGravityPositionLimitFlag.NotUsed, ApproachClimbSpeedFlag.Configured, LandingClimbSpeedFlag.Configured,
            0, 2.1, approachClimbSpeed, 3.2, 1.23, 0, 0);
        await services.GetRequiredService<IConflManager>().CreateAsync(Ac, Eng, approach, landing, AirConditioning.On, antiIcing,
            GroundSpoilers.Off1, AntiSkid.Off, LandingThrustReverseCredit.Max, LandingLandingGearPosition.Down,
            MelLandingGearPosition.Up, LandingAutoBrakes.Disarm, MelBrake.UpTo2);
    }

    /// <summary>A ScapToInput or ScapLdgInput: wind 20 kt from windDirection.</summary>
    public static T Input<T>(double windDirection = 120, double temperature = 20, string? acReg = null)
        where T : ScapCommonInput<AcType, EngineType>, new() => new()
    {
        // The wind speed is fixed at 20 kt, so only the direction and the runway bearing decide
        // the components.
        AcType = Ac, EngineType = Eng, AirportIcaoIdentifier = "ZBAA", WindDirection = windDirection, WindSpeedInKt = 20,
        TemperatureInCelsius = temperature, QnhInHPa = 1013, AcReg = acReg
    };

    /// <summary>
    /// All four distances take the same length, so one number drives both TORA and LDA. A null
    /// bearing leaves the bearing to be taken from the identifier.
    /// </summary>
    public static DrarevexQfuItem Runway(string identifier, short? magneticBearing = null, int length = 3000) => new()
    {
        RunwayIdentifier = identifier, Ident = "", MagneticBearing = magneticBearing, RunwayId = Guid.NewGuid(), QfuId = Guid.NewGuid(),
        ToraInMeters = length, AsdaInMeters = length, TodaInMeters = length, LdaInMeters = length
    };

    /// <summary>
    /// Each runway is wrapped with no obstacle data.
    /// </summary>
    public static List<DrarevexQfuWithObstacleData> WithObstacles(params DrarevexQfuItem[] runways) =>
        runways.Select(runway => new DrarevexQfuWithObstacleData { Qfu = runway }).ToList();

    /// <summary>An item of the case as ToScapCase writes it.</summary>
    public static double Item(IScapCaseConvertible scapCase, string array, int index) =>
        Convert.ToDouble(scapCase.ToScapCase(1).ArrayMap[array].ItemMap[index].Value);
}

public class CaseBuildingTests : ScapDrarevexTestBase
{
    [Fact]
    public async Task Takeoff_cases_take_wind_from_each_runway_bearing_and_share_no_part()
    {
        await CaseSetup.StoreTakeoffAsync(Application.ServiceProvider);
        // "09" has no bearing, so 90° from its identifier; "18L" carries 175°, which wins over the identifier.
        var cases = await Get<IScapToManager>().MapToScapTosAsync(CaseSetup.Input<ScapToInput>(),
            CaseSetup.WithObstacles(CaseSetup.Runway("09"), CaseSetup.Runway("18L", 175)));

        // Runway 09 gives a bearing of 90, and the wind from 120 is 30 degrees off it: head 20 *
        // cos 30 = 17.32 and cross 20 * sin 30 = 10.
        Assert.Equal(17.32051, cases[0].Xmet.WindComponent, 3);
        Assert.Equal(10, cases[0].Xmet.CrossWindComponent, 3);
        // No limit set: the written values are the components themselves.
        Assert.Equal(11.47153, CaseSetup.Item(cases[1], "XMET", 2), 3);
        Assert.Equal(-16.38304, CaseSetup.Item(cases[1], "XMET", 3), 3);

        // Changing one runway's options or configuration leaves the other's alone.
        cases[0].Popt.WithArrayItem("POPT", 24, 1);
        // Item 5 of CONF is changed on case 0 only.
        cases[0].Conf.WithArrayItem("CONF", 5, 2);
        // Case 1 still reads the stored 50000 and 0, so the two cases hold separate options and
        // configuration objects.
        Assert.Equal(50000, CaseSetup.Item(cases[1], "POPT", 24));
        Assert.Equal(0, CaseSetup.Item(cases[1], "CONF", 5));
    }

    [Fact]
    public async Task Assumed_temperature_is_used_only_when_above_the_real_one()
    {
        await CaseSetup.StoreTakeoffAsync(Application.ServiceProvider);
        // Each pair is (assumed, expected). An assumed 35 above the real 20 is used; 10 below it,
        // or no value at all, leaves the real 20.
        foreach (var (assumed, expected) in new (double?, double)[] { (35, 35), (10, 20), (null, 20) })
        {
            var input = CaseSetup.Input<ScapToInput>(temperature: 20);
            input.AssumedTemperatureInCelsius = assumed;
            var cases = await Get<IScapToManager>().MapToScapTosAsync(input, CaseSetup.WithObstacles(CaseSetup.Runway("09")));
            Assert.Equal(expected, cases[0].Xmet.Temperature);
        }
    }

    [Fact]
    public async Task Landing_cases_take_wind_from_each_runway_bearing_and_share_no_part()
    {
        await CaseSetup.StoreLandingAsync(Application.ServiceProvider);
        var cases = await Get<IScapLdgManager>().MapToScapLdgsAsync(CaseSetup.Input<ScapLdgInput>(),
            [CaseSetup.Runway("09"), CaseSetup.Runway("18L", 175)]);

        // Same bearings and wind as the takeoff test, so the same components appear under XMETL.
        Assert.Equal(17.32051, cases[0].Xmetl.WindComponent, 3);
        Assert.Equal(10, cases[0].Xmetl.CrossWindComponent, 3);
        Assert.Equal(11.47153, CaseSetup.Item(cases[1], "XMETL", 2), 3);
        Assert.Equal(-16.38304, CaseSetup.Item(cases[1], "XMETL", 3), 3);

        // POPTL item 20 is set to 9 on case 0 only.
        cases[0].Poptl.WithArrayItem("POPTL", 20, 9);
        cases[0].Confl.WithArrayItem("CONFL", 7, 2);
        // Case 1 keeps the 1.4 that StoreLandingAsync stored.
        Assert.Equal(1.4, CaseSetup.Item(cases[1], "POPTL", 20));
        Assert.Equal(0, CaseSetup.Item(cases[1], "CONFL", 7));
    }

    [Fact]
    public async Task Registration_items_valid_at_departure_or_arrival_change_the_written_case()
    {
        await CaseSetup.StoreTakeoffAsync(Application.ServiceProvider);
        await CaseSetup.StoreLandingAsync(Application.ServiceProvider);
        // Takeoff items are judged against the fixed departure time, and landing items against
        // now, because the landing input has no arrival time.
        var (departure, now) = (new DateTime(2030, 1, 1, 12, 0, 0), DateTime.Now);
        // Each row is (array, index, value, effective, due). The first two rows show that both
        // ends of the window count as valid; the rows one second outside it must not apply.
        foreach (var (array, index, value, effective, due) in new (AdvancedScapArrayName, int, double, DateTime, DateTime?)[]
                 {
                     (AdvancedScapArrayName.TravelOps, 24, 61000, departure, departure.AddDays(1)), // starts at departure
                     (AdvancedScapArrayName.TravelOps, 26, 10, departure.AddDays(-9), departure), // ends at departure
                     (AdvancedScapArrayName.TravelOps, 12, 5, departure.AddDays(-9), departure.AddSeconds(-1)), // expired
                     (AdvancedScapArrayName.TakeoffConfiguration, 5, 2, departure.AddDays(-1), null), // open end
                     (AdvancedScapArrayName.TakeoffConfiguration, 7, 3, departure.AddSeconds(1), null), // not yet
                     // Landing with no arrival time: valid now.
                     (AdvancedScapArrayName.ScapLdgComputeOptions, 20, 1.3, now.AddDays(-1), null),
                     (AdvancedScapArrayName.ScapLdgComputeOptions, 24, 9, now.AddDays(-2), now.AddDays(-1)),
                     (AdvancedScapArrayName.ScapLdgAircraftConfiguration, 7, 2, now.AddDays(-1), now.AddDays(1))
                 })
        {
            await Get<IAdvancedAircraftScapItemRepository>().InsertAsync(
                new AdvancedAircraftScapItem(Guid.NewGuid(), "B-1234", array, index, value, "", effective, due));
        }

        // The registration on the input is what links the stored items to this case.
        var input = CaseSetup.Input<ScapToInput>(acReg: "B-1234");
        input.DepartureTime = departure;
        var takeoff = (await Get<IScapToManager>().MapToScapTosAsync(input, CaseSetup.WithObstacles(CaseSetup.Runway("09"))))[0];
        // Expected: 61000 and 10 from the rows valid at departure, then 0 for the expired item and
        // the stored default, 2 from the open-ended row, and 0 for the item not yet effective.
        Assert.Equal([61000, 10, 0, 2, 0], new[] { ("POPT", 24), ("POPT", 26), ("POPT", 12), ("CONF", 5), ("CONF", 7) }
            .Select(item => CaseSetup.Item(takeoff, item.Item1, item.Item2)));

        var landing = (await Get<IScapLdgManager>().MapToScapLdgsAsync(CaseSetup.Input<ScapLdgInput>(acReg: "B-1234"),
            [CaseSetup.Runway("09")]))[0];
        // 1.3 is valid now. Item 24 expired a day ago, so the stored 1.23 remains. CONFL item 7 is
        // 2 from the row spanning now.
        Assert.Equal([1.3, 1.23, 2], new[] { ("POPTL", 20), ("POPTL", 24), ("CONFL", 7) }
            .Select(item => CaseSetup.Item(landing, item.Item1, item.Item2)));
    }
}

/// <summary>
/// Wind limits of 10 kt head, 5 kt tail and 8 kt cross, with conservative wind switched on, all set
/// through configuration.
/// </summary>
public class CaseBuildingWindSettingsTests : ScapDrarevexTestBase
{
    protected override Dictionary<string, string?> Configuration => new()
    {
        ["Settings:ScapDrarevex.MaxHeadWindComponentInKt"] = "10",
        ["Settings:ScapDrarevex.MaxTailWindComponentInKt"] = "5",
        ["Settings:ScapDrarevex.MaxCrossWindComponentInKt"] = "8",
        ["Settings:ScapDrarevex.UseConservativeWind"] = "true"
    };

    [Fact]
    public async Task Conservative_wind_rounds_the_components_against_the_aircraft_and_the_limits_cap_the_written_values()
    {
        // On 09: 130 - 90 = 40 degrees, head 20 * cos 40 = 15.32 and cross 20 * sin 40 = 12.86. On
        // 27: 130 - 270 = -140 degrees, giving -15.32 and -12.86.
        await CaseSetup.StoreTakeoffAsync(Application.ServiceProvider);
        await CaseSetup.StoreLandingAsync(Application.ServiceProvider);
        // Wind 130° at 20 kt: on 09 head 15.32 and cross 12.86, on 27 tail -15.32 and cross -12.86.
        var takeoff = await Get<IScapToManager>().MapToScapTosAsync(CaseSetup.Input<ScapToInput>(130),
            CaseSetup.WithObstacles(CaseSetup.Runway("09"), CaseSetup.Runway("27")));
        var landing = await Get<IScapLdgManager>().MapToScapLdgsAsync(CaseSetup.Input<ScapLdgInput>(130),
            [CaseSetup.Runway("09"), CaseSetup.Runway("27")]);

        // Head and tail floored, crosswind rounded up in magnitude, then the written (capped) values.
        double[] To(ScapTo c) => [c.Xmet.WindComponent, c.Xmet.CrossWindComponent, CaseSetup.Item(c, "XMET", 2), CaseSetup.Item(c, "XMET", 3)];
        double[] Ldg(ScapLdg c) => [c.Xmetl.WindComponent, c.Xmetl.CrossWindComponent, CaseSetup.Item(c, "XMETL", 2), CaseSetup.Item(c, "XMETL", 3)];
        // 15.32 is floored to 15 and 12.86 rounded up to 13; the written head is capped to 10 and
        // the written cross to 8.
        Assert.Equal([15.0, 13, 10, 8], To(takeoff[0]));
        // -15.32 is floored to -16 and -12.86 rounded to -13; the written tail is capped to -5 and
        // the written cross to -8.
        Assert.Equal([-16.0, -13, -5, -8], To(takeoff[1]));
        // Landing applies the same rounding and caps as takeoff.
        Assert.Equal([15.0, 13, 10, 8], Ldg(landing[0]));
        Assert.Equal([-16.0, -13, -5, -8], Ldg(landing[1]));
    }
}
