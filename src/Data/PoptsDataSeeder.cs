/*
 * Seeds one sample takeoff performance-options record for B737Xwb_800 with Cfm engines in the
 * tenant given by the seed context. The seeder runs only when that tenant has no record in this
 * repository yet. It is the first of the four seeders that ScapDataSeedContributor runs, and it
 * shares their pattern: tenant scope, existence check, insert with immediate save.
 */
using System.Linq;
using System.Threading.Tasks;
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapDrarevex.Scap;
using IxbeRio.ScapDrarevex.Takeoff;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Guids;
using Volo.Abp.MultiTenancy;
using Volo.Abp.Data;

namespace IxbeRio.ScapDrarevex.Data
{
    internal class PoptsDataSeeder : ITransientDependency
    {
        private readonly IPoptRepository _poptRepository;
        private readonly ICurrentTenant _currentTenant;
        private readonly IGuidGenerator _guidGenerator;

        public PoptsDataSeeder(IPoptRepository poptRepository,
            ICurrentTenant currentTenant,
            IGuidGenerator guidGenerator)
        {
            _poptRepository = poptRepository;
            _currentTenant = currentTenant;
            _guidGenerator = guidGenerator;
        }

        public virtual async Task SeedAsync(DataSeedContext context)
        {
            // A null context seeds the host; the previous tenant comes back when the scope is
            // disposed.
            using (_currentTenant.Change(context?.TenantId))
            {
                // Any existing row ends the method, so only an empty table for this tenant
                // receives the sample.
                if (await _poptRepository.AnyAsync())
                {
                    return;
                }

                // Apart from the generated Id, every argument is a constant, including the null
                // final argument, so each seeded tenant receives identical values.
                var popt = new Popt(
                        _guidGenerator.Create(),
                        AcType.B737Xwb_800,
                        EngineType.Cfm,
                        V1VrChoice.Configured,
                        V2VsChoice.Both,
                        RunwayEndScreenHeightInFeet.Ft35OrAbove,
                        ExtendedSecondSegmentFlag.NotUsed,
                        0.0,
                        0.0,
                        FixedGrossLevelOffHeightFlag.NotConcerned,
                        SelectedMaxComputationalWeightFlag.Configured,
                        50000.0,
                        0.0,
                        ForwardCenterOfGravityPositionLimitFlag.NotUsed,
                        AlignmentAllowanceLineUpFlag.NotUsed,
                        400,
                        0.0,
                        0.0,
                        0.0,
                        null
                        );

                // The save happens at once instead of being deferred to the unit of work.
                await _poptRepository.InsertAsync(popt, autoSave: true);
            }
        }
    }
}
