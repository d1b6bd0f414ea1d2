/*
 * Declares the application module's dependencies and registers AutoMapper as its object mapper,
 * loading the profiles in its assembly.
 */
using Volo.Abp.Application;
using Volo.Abp.AutoMapper;
using Volo.Abp.Modularity;

namespace Zalvotia.Ics.HighFormwork;

[DependsOn(
    typeof(HighFormworkDomainModule),
    typeof(HighFormworkApplicationContractsModule),
    typeof(AbpDddApplicationModule),
    typeof(AbpAutoMapperModule)
    )]
public class HighFormworkApplicationModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddAutoMapperObjectMapper<HighFormworkApplicationModule>();
        // validate: true makes AutoMapper assert that each map's configuration is valid, so an
        // unmapped member is reported as an error.
        Configure<AbpAutoMapperOptions>(options => { options.AddMaps<HighFormworkApplicationModule>(validate: true); });
    }
}
