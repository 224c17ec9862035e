/*
 * Adds one sample takeoff configuration record, B737Xwb_800 with Cfm engines and Conf1, for the
 * tenant in the seed context when that tenant has no such record yet. It follows the same steps as
 * the landing seeder: switch tenant, check for rows, then insert with an immediate save.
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
    internal class ConfsDataSeeder : ITransientDependency
    {
        private readonly IConfRepository _confRepository;
        private readonly ICurrentTenant _currentTenant;
        private readonly IGuidGenerator _guidGenerator;

        public ConfsDataSeeder(IConfRepository confRepository,
            ICurrentTenant currentTenant,
            IGuidGenerator guidGenerator)
        {
            _confRepository = confRepository;
            _currentTenant = currentTenant;
            _guidGenerator = guidGenerator;
        }

        public virtual async Task SeedAsync(DataSeedContext context)
        {
            // The check and the insert must share this scope, or they could read one tenant's rows
            // and write into another's.
            using (_currentTenant.Change(context?.TenantId))
            {
                // One existing record of any kind is enough to skip, so an edited or different
                // record is never replaced by the sample.
                if (await _confRepository.AnyAsync())
                {
                    return;
                }

                var conf = new Conf(
                        _guidGenerator.Create(),
                        AcType.B737Xwb_800,
                        EngineType.Cfm,
                        TakeoffConfiguration.Conf1,
                        AirConditioning.On,
                        AntiIcing.NA,
                        AntiSkid.Off,
                        TakeoffThrustReverseCredit.Max,
                        MelLandingGearPosition.Up,
                        TakeoffLandingGearPosition.Down,
                        TakeoffAutoBrakes.Disarm,
                        MelBrake.UpTo2,
                        EngineFailure.Min,
                        EngineOption.No
                        );

                // Saving immediately makes the row visible to the later seeders in the same run.
                await _confRepository.InsertAsync(conf, autoSave: true);
            }
        }
    }
}
