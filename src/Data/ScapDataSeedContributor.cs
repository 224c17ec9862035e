/*
 * Hooks the four sample seeders into ABP data seeding as a contributor. It first asks whether
 * sample data should be seeded for the context's tenant and stops when it should not. Otherwise it
 * runs the takeoff and landing seeders one after another with the same context.
 */
using System.Threading.Tasks;
using IxbeRio.DataSeederPro.Sample;
using Volo.Abp.Data;
using Volo.Abp.DependencyInjection;

namespace IxbeRio.ScapDrarevex.Data
{
    internal class ScapDataSeedContributor : IDataSeedContributor, ITransientDependency
    {
        private readonly ISampleSeeding _sampleSeeding;
        private readonly PoptsDataSeeder _poptsDataSeeder;
        private readonly ConfsDataSeeder _confsDataSeeder;
        private readonly PoptlsDataSeeder _poptlsDataSeeder;
        private readonly ConflsDataSeeder _conflsDataSeeder;

        public ScapDataSeedContributor(
            ISampleSeeding sampleSeeding,
            PoptsDataSeeder poptsDataSeeder,
            ConfsDataSeeder confsDataSeeder,
            PoptlsDataSeeder poptlsDataSeeder,
            ConflsDataSeeder conflsDataSeeder)
        {
            _sampleSeeding = sampleSeeding;
            _poptsDataSeeder = poptsDataSeeder;
            _confsDataSeeder = confsDataSeeder;
            _poptlsDataSeeder = poptlsDataSeeder;
            _conflsDataSeeder = conflsDataSeeder;
        }

        public virtual async Task SeedAsync(DataSeedContext context)
        {
            // A null context passes a null tenant, so the decision is made for the host.
            if (!await _sampleSeeding.ShouldSeedSampleDataAsync(context?.TenantId))
            {
                return;
            }

            // Each seeder is awaited before the next starts. Each one skips on its own when its
            // table already has rows, so a run that stopped partway is completed on the next run
            // without duplicates.
            await _poptsDataSeeder.SeedAsync(context);
            await _confsDataSeeder.SeedAsync(context);
            await _poptlsDataSeeder.SeedAsync(context);
            await _conflsDataSeeder.SeedAsync(context);
        }
    }
}
