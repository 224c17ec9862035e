/*
 * Registers this domain module with the application framework and pulls in the modules it needs:
 * auditing, caching, distributed locking, object comparison, data seeding, airport data and entity
 * snapshots. When services are configured, it sets up AutoMapper as the object mapper and adds the
 * mapping profiles found in this assembly. It also registers object comparers for the same
 * assembly, which the conf manager's equality check relies on.
 */
using Microsoft.Extensions.DependencyInjection;
using IxbeRio.AirportManagement;
using IxbeRio.DataSeederPro;
using IxbeRio.EntitySnapshot;
using IxbeRio.ObjectsComparer;
using IxbeRio.ScapCommon;
using Volo.Abp.AutoMapper;
using Volo.Abp.Caching;
using Volo.Abp.Domain;
using Volo.Abp.DistributedLocking;
using Volo.Abp.Modularity;

namespace IxbeRio.ScapDrarevex;

[DependsOn(
    typeof(AbpDddDomainModule),
    typeof(AbpAutoMapperModule),
    typeof(AbpCachingModule),
    typeof(AbpDistributedLockingAbstractionsModule),
    typeof(ScapDrarevexDomainSharedModule),
    typeof(ScapCommonDomainModule),
    typeof(ObjectsComparerModule),
    typeof(DataSeederProAbstractionModule),
    typeof(AirportManagementDomainSharedModule),
    typeof(EntitySnapshotModule))]
public class ScapDrarevexDomainModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddAutoMapperObjectMapper<ScapDrarevexDomainModule>();
        // The profiles are added without validation, so a mapping with unmapped members does not
        // fail at startup.
        Configure<AbpAutoMapperOptions>(options => { options.AddMaps<ScapDrarevexDomainModule>(validate: false); });
        context.Services.AddObjectsComparer<ScapDrarevexDomainModule>();
    }
}
