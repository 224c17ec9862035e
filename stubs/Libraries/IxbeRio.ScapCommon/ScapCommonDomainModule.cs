// Stand-in for the maker's IxbeRio.ScapCommon library: its module.
using Volo.Abp.Domain;
using Volo.Abp.Modularity;

namespace IxbeRio.ScapCommon;

[DependsOn(typeof(AbpDddDomainModule))]
public class ScapCommonDomainModule : AbpModule
{
}
