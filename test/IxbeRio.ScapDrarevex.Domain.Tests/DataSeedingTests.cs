/*
 * Runs IDataSeeder for the host and for a tenant, each twice, with sample seeding on. It reads the
 * seeded values back through the managers and counts the rows through the repositories. A second
 * class leaves sample seeding off and expects empty tables.
 */
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapDrarevex.Landing;
using IxbeRio.ScapDrarevex.Scap;
using IxbeRio.ScapDrarevex.Takeoff;
using Volo.Abp.Data;
using Volo.Abp.MultiTenancy;
using Xunit;

namespace IxbeRio.ScapDrarevex;

/// <summary>Sample data per tenant through IDataSeeder, with sample seeding on.</summary>
public class DataSeedingTests : ScapDrarevexTestBase
{
    /// <summary>
    /// Without this key, as in DataSeedingOffTests, the seeder writes nothing.
    /// </summary>
    protected override Dictionary<string, string?> Configuration => new() { ["DataSeederPro:SampleSeeding"] = "true" };

    [Fact]
    public async Task Host_and_tenant_are_seeded_once_and_read_through_the_managers()
    {
        var tenantId = Guid.NewGuid();
        var seeder = Get<IDataSeeder>();
        // Host, tenant, tenant, host: the repeated calls must not add rows.
        await seeder.SeedAsync(new DataSeedContext());
        await seeder.SeedAsync(new DataSeedContext(tenantId));
        await seeder.SeedAsync(new DataSeedContext(tenantId));
        await seeder.SeedAsync(new DataSeedContext());

        foreach (var tenant in new Guid?[] { null, tenantId })
        {
            // Change(null) switches to the host, so each pass reads only the rows of that one
            // tenant.
            using (Get<ICurrentTenant>().Change(tenant))
            {
                // These are the sample values: weight 50000, Conf1, climb speed 1.23 and spoilers
                // Off1.
                Assert.Equal(50000, (await Get<IPoptManager>().GetPoptAsync(AcType.B737Xwb_800, EngineType.Cfm))!.SelectedMaxComputationalWeightInKilograms);
                Assert.Equal(TakeoffConfiguration.Conf1, (await Get<IConfManager>().GetConfAsync(AcType.B737Xwb_800, EngineType.Cfm))!.TakeoffConfiguration);
                Assert.Equal(1.23, (await Get<IPoptlManager>().GetPoptlAsync(AcType.B737Xwb_800, EngineType.Cfm))!.LandingClimbSpeedValueInKt);
                Assert.Equal(GroundSpoilers.Off1, (await Get<IConflManager>().GetConflAsync(AcType.B737Xwb_800, EngineType.Cfm))!.GroundSpoilers);

                // One row each, the tenant's own.
                Assert.Equal(tenant, Assert.Single(await Get<IPoptRepository>().GetListAsync()).TenantId);
                Assert.Equal(tenant, Assert.Single(await Get<IConfRepository>().GetListAsync()).TenantId);
                Assert.Equal(tenant, Assert.Single(await Get<IPoptlRepository>().GetListAsync()).TenantId);
                Assert.Equal(tenant, Assert.Single(await Get<IConflRepository>().GetListAsync()).TenantId);
            }
        }
    }
}

/// <summary>With sample seeding left off (the default): nothing is seeded.</summary>
public class DataSeedingOffTests : ScapDrarevexTestBase
{
    [Fact]
    public async Task Nothing_is_seeded_when_sample_seeding_is_off()
    {
        // Host seeding under the default configuration leaves the manager returning null and every
        // table empty.
        await Get<IDataSeeder>().SeedAsync(new DataSeedContext());

        Assert.Null(await Get<IPoptManager>().GetPoptAsync(AcType.B737Xwb_800, EngineType.Cfm));
        Assert.Equal(0, await Get<IPoptRepository>().GetCountAsync());
        Assert.Equal(0, await Get<IConfRepository>().GetCountAsync());
        Assert.Equal(0, await Get<IPoptlRepository>().GetCountAsync());
        Assert.Equal(0, await Get<IConflRepository>().GetCountAsync());
    }
}
