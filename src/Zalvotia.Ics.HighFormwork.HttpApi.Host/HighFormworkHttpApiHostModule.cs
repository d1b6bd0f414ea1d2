/*
 * Root startup module: depends on the application, EF Core and message-number modules, then adds
 * an in-memory distributed cache, localization and auto API controllers.
 */
using Volo.Abp.AspNetCore.Mvc;
using Zalvotia.Ics.HighFormwork.MessageNumber;

namespace Zalvotia.Ics.HighFormwork;

[DependsOn(typeof(HighFormworkApplicationModule), typeof(HighFormworkEntityFrameworkCoreModule), typeof(HighFormworkMessageNumberModule))]
public class HighFormworkHttpApiHostModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddDistributedMemoryCache().AddLocalization().AddAbpControllers();
    }
}
