// ABP stand-in: authorization and the permission service.
namespace Volo.Abp.Authorization;

public class AbpAuthorizationException(string message) : Exception(message);

public interface IPermissionChecker
{
    Task<bool> IsGrantedAsync(string name);
}

public class ConfigurationPermissionChecker(IConfiguration configuration) : IPermissionChecker, ITransientDependency
{
    /// <summary>
    /// Grants if configured; ABP checks per-user, per-role grants.
    /// </summary>
    public Task<bool> IsGrantedAsync(string name) =>
        Task.FromResult(configuration.GetSection("Permissions").GetChildren().Any(permission => permission.Value == name));
}
