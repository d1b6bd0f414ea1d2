// Stand-in for ABP's authorization and the product's permission service: grants the names under "Permissions".
namespace Volo.Abp.Authorization;

public class AbpAuthorizationException(string message) : Exception(message);

public interface IPermissionChecker
{
    Task<bool> IsGrantedAsync(string name);
}

public class ConfigurationPermissionChecker(IConfiguration configuration) : IPermissionChecker, ITransientDependency
{
    public Task<bool> IsGrantedAsync(string name) =>
        Task.FromResult(configuration.GetSection("Permissions").GetChildren().Any(permission => permission.Value == name));
}
