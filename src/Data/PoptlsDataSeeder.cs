/*
 * Creates a single sample landing performance-options record for B737Xwb_800 with Cfm engines in
 * the seed context's tenant. Nothing is written when that tenant already holds any such record.
 * The scope, the existence check and the immediate save work as they do in the other three
 * seeders.
 */
using System.Linq;
using System.Threading.Tasks;
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapDrarevex.Landing;
using IxbeRio.ScapDrarevex.Scap;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Guids;
using Volo.Abp.MultiTenancy;
using Volo.Abp.Data;

namespace IxbeRio.ScapDrarevex.Data
{
    internal class PoptlsDataSeeder : ITransientDependency
    {
        private readonly IPoptlRepository _poptlRepository;
        private readonly ICurrentTenant _currentTenant;
        private readonly IGuidGenerator _guidGenerator;

        public PoptlsDataSeeder(IPoptlRepository poptlRepository,
            ICurrentTenant currentTenant,
            IGuidGenerator guidGenerator)
        {
            _poptlRepository = poptlRepository;
            _currentTenant = currentTenant;
            _guidGenerator = guidGenerator;
        }

        public virtual async Task SeedAsync(DataSeedContext context)
        {
            // Every repository call below runs against the tenant set here until the using block
            // ends.
            using (_currentTenant.Change(context?.TenantId))
            {
                // Skipping on any existing row keeps the seeder repeatable across application
                // starts.
                if (await _poptlRepository.AnyAsync())
                {
                    return;
                }

                // The numeric arguments are fixed sample values; they are stored as given, and
                // this seeder runs no validator over them.
                var poptl = new Poptl(
                        _guidGenerator.Create(),
                        AcType.B737Xwb_800,
                        EngineType.Cfm,
                        SelectedMaxComputationalWeightFlag.Configured,
                        50000.0,
                        ForwardCenterOfGravityPositionLimitFlag.NotUsed,
                        ApproachClimbSpeedFlag.Configured,
                        LandingClimbSpeedFlag.Configured,
                        0.0,
                        2.1,
                        1.4,
                        3.2,
                        1.23,
                        0.0,
                        0.0
                        );

                // The entity is persisted before the tenant scope is disposed.
                await _poptlRepository.InsertAsync(poptl, autoSave: true);
            }
        }
    }
}
