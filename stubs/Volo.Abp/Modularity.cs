// ABP stand-in: module system.
using System.Reflection;

namespace Volo.Abp.Modularity;

public abstract class AbpModule
{
    internal IServiceCollection Services;

    public virtual void ConfigureServices(ServiceConfigurationContext context) { }

    protected void Configure<TOptions>(Action<TOptions> configureOptions) where TOptions : class => Services.Configure(configureOptions);
}

public record ServiceConfigurationContext(IServiceCollection Services);

public class DependsOnAttribute(params Type[] dependedTypes) : Attribute
{
    public Type[] DependedTypes { get; } = dependedTypes;
}

public static class AbpApplicationServiceCollectionExtensions
{
    public static IServiceCollection AddApplication<TStartupModule>(this IServiceCollection services) where TStartupModule : AbpModule
    {
        var modules = new List<Type>();
        void AddModule(Type moduleType)
        {
            if (modules.Contains(moduleType)) return;
            foreach (var dependency in moduleType.GetCustomAttributes<DependsOnAttribute>().SelectMany(a => a.DependedTypes)) AddModule(dependency);
            modules.Add(moduleType);
        }
        AddModule(typeof(TStartupModule));
        foreach (var type in modules.Select(m => m.Assembly).Distinct().SelectMany(a => a.GetTypes())
                     .Where(t => !t.IsAbstract && typeof(ITransientDependency).IsAssignableFrom(t)))
        {
            services.AddTransient(type, provider =>
            {
                var service = ActivatorUtilities.CreateInstance(provider, type);
                (service as ApplicationService)?.ServiceProvider = provider;
                return service;
            });
            // Here each implemented interface resolves to the type; by default ABP exposes the
            // class and only the interfaces named after it.
            foreach (var serviceType in type.GetInterfaces()) services.AddTransient(serviceType, provider => provider.GetRequiredService(type));
        }
        foreach (var module in modules.Select(m => (AbpModule)Activator.CreateInstance(m)))
        {
            module.Services = services;
            module.ConfigureServices(new ServiceConfigurationContext(services));
        }
        return services;
    }
}
