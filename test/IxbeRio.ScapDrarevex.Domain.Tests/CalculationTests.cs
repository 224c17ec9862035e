/*
 * Runs whole takeoff and landing batches end to end. Each batch test seeds a new tenant with
 * sample data, stores the aircraft database and prepares a working directory. It then maps one
 * input and several runways to cases, calculates them, and checks the per-runway results in case
 * order. It also checks that the job files in the working directory were removed. Two further
 * tests cover the guards: a job whose distributed lock is already held, and a batch with no cases.
 */
using System.Reflection;
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapDrarevex.Scap.Data;
using IxbeRio.ScapDrarevex.Scap.Landing;
using IxbeRio.ScapDrarevex.Scap.Takeoff;
using IxbeRio.ScapDrarevex.Workspace;
using Volo.Abp;
using Volo.Abp.Data;
using Volo.Abp.DistributedLocking;
using Volo.Abp.MultiTenancy;
using Xunit;

namespace IxbeRio.ScapDrarevex.Scap;

/// <summary>
/// Cases built from the seeded options and configuration, run through the calculator stand-in
/// (calm wind, 15 C: takeoff weight 12 * TORA, landing weight 13 * LDA, both capped at the seeded 50000 kg).
/// </summary>
public class CalculationTests : ScapDrarevexTestBase
{
    /// <summary>
    /// Sample seeding must be on so that SeedAsync writes the options and configuration the cases
    /// are built from.
    /// </summary>
    protected override Dictionary<string, string?> Configuration => new() { ["DataSeederPro:SampleSeeding"] = "true" };

    /// <summary>
    /// The steps run in order: seed the tenant, store the aircraft database, then prepare the
    /// working directory whose path is returned for the clean-up checks.
    /// </summary>
    private async Task<string> PrepareTenantAsync(Guid tenantId)
    {
        await Get<IDataSeeder>().SeedAsync(new DataSeedContext(tenantId));
        await StoreAircraftDatabaseAsync();
        return await Get<IScapWorkspaceManager>().PrepareWorkingDirectoryAsync(AcType.B737Xwb_800, EngineType.Cfm);
    }

    /// <summary>
    /// After a run, the Para/TLP folder and the directory root must hold no job files; the
    /// directory is then deleted so no test leaves it behind.
    /// </summary>
    private static void AssertJobFilesDeleted(string workingDirectory)
    {
        Assert.Empty(Directory.GetFiles(Path.Combine(workingDirectory, "Para", "TLP")));
        Assert.Empty(Directory.GetFiles(workingDirectory, "_ARJConfig_*"));
        Directory.Delete(workingDirectory, true);
    }

    [Fact]
    public async Task Takeoff_batch_gives_each_runway_its_own_result_and_cleans_up()
    {
        var tenantId = Guid.NewGuid();
        // Everything seeded, stored and calculated inside this scope belongs to the new tenant.
        using (Get<ICurrentTenant>().Change(tenantId))
        {
            var workingDirectory = await PrepareTenantAsync(tenantId);
            var input = CaseSetup.Input<ScapToInput>(temperature: 15);
            // Calm wind is what the expected weights are worked out for.
            input.WindSpeedInKt = 0;
            input.AirportId = Guid.NewGuid();
            // Takeoff weight is 12 times TORA: 12 * 3800 = 45600 stays under the 50000 cap, and 12
            // * 1800 = 21600 comes with a short-runway error.
            var runways = new[] { CaseSetup.Runway("18L", length: 3800), CaseSetup.Runway("09", length: 1800) };
            var manager = Get<IScapToManager>();
            var cases = await manager.MapToScapTosAsync(input, CaseSetup.WithObstacles(runways));

            var results = await manager.CalculateAsync<ScapToOut>(cases);

            // Results come back in case order, so index i of the results matches runway i.
            Assert.Equal(2, results.Length);
            for (var i = 0; i < 2; i++)
            {
                Assert.Equal(cases[i].UniIdentifier, results[i].UniIdentifier);
                Assert.Equal(runways[i].RunwayIdentifier, results[i].RunwayIdentification);
                Assert.Equal(runways[i].RunwayId, results[i].RunwayId);
                Assert.Equal(runways[i].QfuId, results[i].QfuId);
                Assert.Equal(input.AirportId, results[i].AirportId);
            }

            var (long_, short_) = (results[0], results[1]);
            // 12 * 3800 = 45600, below the seeded 50000 cap.
            Assert.Equal(45600, long_.MaxWeight);
            Assert.Equal((127.0, 131.0, 137.0), (long_.V1, long_.Vr, long_.V2));
            Assert.Empty(long_.ErrorMessages);
            // A short runway still gets a weight (12 * 1800 = 21600), together with exactly one
            // error message.
            Assert.Equal(21600, short_.MaxWeight);
            Assert.StartsWith("RUNWAY TOO SHORT: TORA 1800 M", Assert.Single(short_.ErrorMessages));

            AssertJobFilesDeleted(workingDirectory);
        }
    }

    [Fact]
    public async Task Landing_batch_gives_MLW_capped_by_the_options_and_the_short_runway_error()
    {
        var tenantId = Guid.NewGuid();
        using (Get<ICurrentTenant>().Change(tenantId))
        {
            var workingDirectory = await PrepareTenantAsync(tenantId);
            var input = CaseSetup.Input<ScapLdgInput>(temperature: 15);
            input.WindSpeedInKt = 0;
            // Landing takes the runways directly, without the obstacle wrapper that takeoff needs.
            var runways = new List<DrarevexQfuItem> { CaseSetup.Runway("27", length: 4000), CaseSetup.Runway("36", length: 1400) };
            var manager = Get<IScapLdgManager>();
            var cases = await manager.MapToScapLdgsAsync(input, runways);

            var results = await manager.CalculateAsync<ScapLdgOut>(cases);

            // Result order follows runway order.
            Assert.Equal(new[] { "27", "36" }, results.Select(result => result.RunwayIdentification));
            Assert.Equal(runways.Select(runway => runway.RunwayId), results.Select(result => result.RunwayId));
            // 13 * 4000 = 52000 is capped at the seeded POPTL(9) 50000; 13 * 1400 = 18200 is ruled out.
            Assert.Equal(50000, results[0].MaxWeight);
            Assert.Empty(results[0].ErrorMessages);
            Assert.Equal(18200, results[1].MaxWeight);
            Assert.StartsWith("RUNWAY TOO SHORT: LDA 1400 M", Assert.Single(results[1].ErrorMessages));

            AssertJobFilesDeleted(workingDirectory);
        }
    }

    [Fact]
    public async Task Run_of_a_job_whose_lock_is_held_is_refused()
    {
        var (manager, identifier) = (Get<IScapToManager>(), Guid.NewGuid());
        // The lock name is the manager's full type name plus the job identifier; holding it here
        // makes the manager's own acquisition fail.
        await using var held = await Get<IAbpDistributedLock>().TryAcquireAsync($"{manager.GetType().FullName}.{identifier}");
        // ProcessAsync is non-public, so it is reached through reflection and invoked with an
        // empty job dictionary and the locked identifier.
        var process = manager.GetType().GetMethod("ProcessAsync", BindingFlags.NonPublic | BindingFlags.Instance)!;

        // The exception surfaces from the returned Task, which ThrowsAsync awaits.
        await Assert.ThrowsAsync<AbpException>(() => (Task)process.Invoke(manager, [new Dictionary<Guid, ScapTo[]>(), identifier])!);
    }

    [Fact]
    public async Task Empty_batch_is_refused()
    {
        // Calling CalculateAsync with no cases throws the same business code for takeoff and for
        // landing.
        var takeoff = await Assert.ThrowsAsync<BusinessException>(() => Get<IScapToManager>().CalculateAsync<ScapToOut>());
        var landing = await Assert.ThrowsAsync<BusinessException>(() => Get<IScapLdgManager>().CalculateAsync<ScapLdgOut>());
        Assert.Equal("ScapDrarevex:010002", takeoff.Code);
        Assert.Equal("ScapDrarevex:010002", landing.Code);
    }
}
