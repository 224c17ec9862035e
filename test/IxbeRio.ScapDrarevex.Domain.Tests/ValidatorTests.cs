/*
 * Runs the takeoff and landing validators and the approach-climb-speed validator on cases that the
 * domain managers map from stored options and a test input. Each case is set up in a new tenant by
 * storing takeoff or landing settings and then mapping an input with a chosen temperature and
 * runway surface, and the first mapped case is validated. The wet-runway table is shared by the
 * takeoff and landing tests, so both validators must agree on the same temperature bands. Other
 * tests check that an empty landing case yields errors rather than an exception and that
 * configuration errors are reported under the Confl property path.
 */
using FluentValidation;
using IxbeRio.ScapDrarevex.FluentValidators;
using IxbeRio.ScapDrarevex.Scap;
using IxbeRio.ScapDrarevex.Scap.Landing;
using IxbeRio.ScapDrarevex.Scap.Takeoff;
using Volo.Abp.MultiTenancy;
using Xunit;
using static IxbeRio.ScapDrarevex.Scap.AntiIcing;
using static IxbeRio.ScapDrarevex.Scap.SurfaceContaminationCondition;

namespace IxbeRio.ScapDrarevex;

public class ValidatorTests : ScapDrarevexTestBase
{
    /// <summary>
    /// The expected messages are compared verbatim, so a change in the validator's wording fails
    /// these tests.
    /// </summary>
    private const string WantOff = "当道面污染状态为湿 & 外界温度大于等于11℃时, 防冰设置应为[关]";
    private const string WantPartialOn = "当道面污染状态为湿 & 外界温度大于5℃并且小于11℃时, 防冰设置应为[仅引擎防冰开]";
    private const string WantOn = "当道面污染状态为湿 & 外界温度小于等于5℃时, 防冰设置应为[开]";

    /// <summary>(anti-icing, surface, °C, the messages wanted) for a wet-runway rule set.</summary>
    private static readonly (AntiIcing, SurfaceContaminationCondition, double, string)[] WetRunwayCases =
    [
        (Off, Wet, 5, WantOn), (Off, Wet, 8, WantPartialOn), (Off, Wet, 11, ""),
        (On, Wet, 3, ""), (On, Wet, 11, WantOff), (PartialOn, Wet, 8, ""),
        (Off, Dry, 3, "") // the rules hold on a wet runway only
    ];

    // Each case is built in its own tenant, so each stores its own options and configuration.
    private async Task<ScapTo> TakeoffCaseAsync(AntiIcing antiIcing, SurfaceContaminationCondition condition, double temperature)
    {
        // Disposing the scope puts back the tenant that was current before, so later calls run
        // outside this case's tenant.
        using (Get<ICurrentTenant>().Change(Guid.NewGuid()))
        {
            await CaseSetup.StoreTakeoffAsync(Application.ServiceProvider, antiIcing);
            var input = CaseSetup.Input<ScapToInput>(temperature: temperature);
            input.SurfaceContaminationCondition = condition;
            // The runway is wrapped with obstacles for takeoff only; index 0 takes the first
            // mapped case.
            return (await Get<IScapToManager>().MapToScapTosAsync(input, CaseSetup.WithObstacles(CaseSetup.Runway("09"))))[0];
        }
    }

    private async Task<ScapLdg> LandingCaseAsync(AntiIcing antiIcing, SurfaceContaminationCondition condition, double temperature,
        LandingConfiguration landing = LandingConfiguration.NA, ApproachConfiguration approach = ApproachConfiguration.NA,
        double approachClimbSpeed = 1.4)
    {
        using (Get<ICurrentTenant>().Change(Guid.NewGuid()))
        {
            // The landing and approach configuration and the approach climb speed reach the stored
            // settings here, which the configuration and speed tests rely on.
            await CaseSetup.StoreLandingAsync(Application.ServiceProvider, antiIcing, landing, approach, approachClimbSpeed);
            var input = CaseSetup.Input<ScapLdgInput>(temperature: temperature);
            input.SurfaceContaminationCondition = condition;
            return (await Get<IScapLdgManager>().MapToScapLdgsAsync(input, [CaseSetup.Runway("09")]))[0];
        }
    }

    /// <summary>
    /// Joins all messages with " | ", so a valid case gives an empty string and a case with two
    /// failures shows both.
    /// </summary>
    private static string Errors<T>(IValidator<T> validator, T scapCase) =>
        string.Join(" | ", validator.Validate(scapCase).Errors.Select(e => e.ErrorMessage));

    [Fact]
    public async Task ScapToValidator_wants_the_anti_icing_of_the_temperature_band_on_a_wet_runway()
    {
        foreach (var (antiIcing, condition, temperature, expected) in WetRunwayCases)
        {
            Assert.Equal(expected, Errors(new ScapToValidator(), await TakeoffCaseAsync(antiIcing, condition, temperature)));
        }
    }

    [Fact]
    public async Task ScapLdgValidator_wants_the_anti_icing_of_the_temperature_band_on_a_wet_runway()
    {
        foreach (var (antiIcing, condition, temperature, expected) in WetRunwayCases)
        {
            Assert.Equal(expected, Errors(new ScapLdgValidator(), await LandingCaseAsync(antiIcing, condition, temperature)));
        }
    }

    [Fact]
    public void ScapLdgValidator_reports_missing_configuration_and_options_instead_of_throwing()
    {
        // A new ScapLdg has neither Confl nor Poptl set; the validator must report both by
        // property name instead of reading through a null.
        var errors = new ScapLdgValidator().Validate(new ScapLdg()).Errors;
        Assert.Equal(["Confl", "Poptl"], errors.Select(e => e.PropertyName).Order());
    }

    [Fact]
    public async Task ScapLdgValidator_checks_the_configuration_through_ConflValidator()
    {
        // Flap wants the Flap2 approach and anti-icing off; Clean wants Flap1 and anything but On.
        foreach (var (landing, approach, antiIcing, valid) in new[]
                 {
                     (LandingConfiguration.Flap, ApproachConfiguration.Flap1, On, false),
                     (LandingConfiguration.Flap, ApproachConfiguration.Flap2, Off, true),
                     (LandingConfiguration.Clean, ApproachConfiguration.Flap2, On, false),
                     (LandingConfiguration.Clean, ApproachConfiguration.Flap1, SmallHorn, true)
                 })
        {
            // A dry runway at 20 °C keeps the wet-runway rules out, so only errors from the
            // configuration check remain.
            var errors = new ScapLdgValidator().Validate(await LandingCaseAsync(antiIcing, Dry, 20, landing, approach)).Errors;
            // An invalid pair is reported under both Confl.AntiIcing and
            // Confl.ApproachConfiguration; Order makes the comparison independent of rule order.
            Assert.Equal(valid ? [] : ["Confl.AntiIcing", "Confl.ApproachConfiguration"], errors.Select(e => e.PropertyName).Order());
        }
    }

    [Fact]
    public async Task PoptlComplexValidator_keeps_the_approach_climb_speed_within_1_23_to_1_4_when_anti_icing_is_off_or_small_horn()
    {
        // With Off both 1.23 and 1.4 pass while 1.22 and 1.41 fail, so both bounds are inclusive;
        // SmallHorn gets the same lower bound, and On is not held to the range, so 1.5 passes.
        foreach (var (antiIcing, speed, valid) in new[]
                 {
                     (Off, 1.22, false), (Off, 1.23, true), (Off, 1.4, true), (Off, 1.41, false),
                     (SmallHorn, 1.22, false), (On, 1.5, true)
                 })
        {
            var scapCase = await LandingCaseAsync(antiIcing, Dry, 20, approachClimbSpeed: speed);
            // The message names the failing case, since one test runs several cases.
            Assert.True(valid == new PoptlComplexValidator().Validate(scapCase).IsValid, $"{antiIcing} {speed}");
        }
    }
}
