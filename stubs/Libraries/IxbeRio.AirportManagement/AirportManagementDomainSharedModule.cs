// Stand-in for the maker's IxbeRio.AirportManagement shared module.
using Volo.Abp.Modularity;

namespace IxbeRio.AirportManagement;

public class AirportManagementDomainSharedModule : AbpModule
{
}
