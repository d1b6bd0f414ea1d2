// ABP stand-in: AutoMapper integration.
using AutoMapper;
using Microsoft.Extensions.Options;

namespace Volo.Abp.AutoMapper;

public class AbpAutoMapperModule : AbpModule;

public class AbpAutoMapperOptions
{
    internal List<(System.Reflection.Assembly Assembly, bool Validate)> Maps { get; } = [];

    public void AddMaps<TModule>(bool validate) => Maps.Add((typeof(TModule).Assembly, validate));
}

public static class AbpAutoMapperServiceCollectionExtensions
{
    public static IServiceCollection AddAutoMapperObjectMapper<TContext>(this IServiceCollection services) =>
        services.AddSingleton<IMapper>(provider =>
        {
            var maps = provider.GetRequiredService<IOptions<AbpAutoMapperOptions>>().Value.Maps;
            var configuration = new MapperConfiguration(expression => expression.AddMaps(maps.Select(m => m.Assembly)));
            // Validates every map if any module asked; ABP validates only that module's profiles.
            if (maps.Any(m => m.Validate)) configuration.AssertConfigurationIsValid();
            return configuration.CreateMapper();
        });
}
