namespace Zalvotia.Ics.HighFormwork;

[DependsOn(typeof(HighFormworkDomainModule))]
public class HighFormworkEntityFrameworkCoreModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddDbContext<HighFormworkDbContext>((provider, options) =>
            options.UseSqlite(provider.GetRequiredService<IConfiguration>().GetConnectionString("Default")));
        context.Services.AddScoped<DbContext>(provider => provider.GetRequiredService<HighFormworkDbContext>());
    }
}
