/*
 * Inserts one sample landing configuration record for the B737Xwb_800 type with Cfm engines into
 * the tenant named by the seed context, unless that tenant already has one. One tenant scope wraps
 * both the existence check and the insert. ScapDataSeedContributor calls this seeder only after
 * its sample-data check passes.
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
    internal class ConflsDataSeeder : ITransientDependency
    {
        private readonly IConflRepository _conflRepository;
        private readonly ICurrentTenant _currentTenant;
        private readonly IGuidGenerator _guidGenerator;

        public ConflsDataSeeder(IConflRepository conflRepository,
            ICurrentTenant currentTenant,
            IGuidGenerator guidGenerator)
        {
            _conflRepository = conflRepository;
            _currentTenant = currentTenant;
            _guidGenerator = guidGenerator;
        }

        public virtual async Task SeedAsync(DataSeedContext context)
        {
            // A null context or a null TenantId switches to the host; disposing the scope at the
            // end of the block restores the tenant that was current before.
            using (_currentTenant.Change(context?.TenantId))
            {
                // Any existing record ends seeding here, so running the seeder again adds no
                // duplicate.
                if (await _conflRepository.AnyAsync())
                {
                    return;
                }

                var confl = new Confl(
                        _guidGenerator.Create(),
                        AcType.B737Xwb_800,
                        EngineType.Cfm,
                        ApproachConfiguration.NA,
                        LandingConfiguration.NA,
                        AirConditioning.On,
                        AntiIcing.NA,
                        GroundSpoilers.Off1,
                        AntiSkid.Off,
                        LandingThrustReverseCredit.Max,
                        LandingLandingGearPosition.Down,
                        MelLandingGearPosition.Up,
                        LandingAutoBrakes.Disarm,
                        MelBrake.UpTo2
                        );

                // With autoSave: true the insert is saved at once, not when the surrounding unit
                // of work completes.
                await _conflRepository.InsertAsync(confl, autoSave: true);
            }
        }
    }
}
