// ABP stand-in: auto API controllers.
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ActionConstraints;
using Microsoft.AspNetCore.Mvc.ApplicationModels;
using Microsoft.AspNetCore.Mvc.ApplicationParts;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Volo.Abp.Authorization;

namespace Volo.Abp.AspNetCore.Mvc;

public static class AbpMvcServiceCollectionExtensions
{
    public static IMvcBuilder AddAbpControllers(this IServiceCollection services)
    {
        var controllers = new AbpAutoApiControllers(services.Select(d => d.ServiceType).Where(t => t.IsSubclassOf(typeof(ApplicationService))).ToList());
        return services.AddControllers(options => { options.Conventions.Add(controllers); options.Filters.Add(controllers); })
            .ConfigureApplicationPartManager(manager => manager.FeatureProviders.Add(controllers)).AddControllersAsServices();
    }
}

internal class AbpAutoApiControllers(List<Type> serviceTypes)
    : IApplicationFeatureProvider<ControllerFeature>, IActionModelConvention, IAsyncActionFilter, IExceptionFilter
{
    public void PopulateFeature(IEnumerable<ApplicationPart> parts, ControllerFeature feature) =>
        serviceTypes.ForEach(t => feature.Controllers.Add(t.GetTypeInfo()));

    public void Apply(ActionModel action)
    {
        var name = action.ActionName;
        // Only the exact names Update and Delete get PUT and DELETE here; ABP also maps Update*,
        // Delete* and Remove* prefixes, and Patch* to PATCH.
        var verb = name.StartsWith("Get") ? "GET" : name == "Update" ? "PUT" : name == "Delete" ? "DELETE" : "POST";
        var id = action.Parameters.Any(p => p.ParameterName == "id") ? "/{id}" : "";
        var path = Kebab(Regex.Replace(name, "^(Get(List)?|Create|Update|Delete)$|^Get", ""));
        var selector = action.Selectors[0];
        selector.AttributeRouteModel = new(new RouteAttribute($"api/app/{Kebab(action.Controller.ControllerName.Replace("AppService", ""))}{id}/{path}".TrimEnd('/')));
        selector.ActionConstraints.Add(new HttpMethodActionConstraint([verb]));
        ((List<object>)selector.EndpointMetadata).RemoveAll(metadata => metadata is IAuthorizeData);
        foreach (var parameter in action.Parameters.Where(p => verb is "POST" or "PUT" && p.ParameterType.IsClass))
            parameter.BindingInfo = new BindingInfo { BindingSource = BindingSource.Body };
    }

    public async Task OnActionExecutionAsync(ActionExecutingContext context, ActionExecutionDelegate next)
    {
        var method = ((ControllerActionDescriptor)context.ActionDescriptor).MethodInfo;
        await ((ApplicationService)context.Controller).CheckPolicyAsync(method.GetCustomAttribute<AuthorizeAttribute>()?.Policy);
        await using var transaction = await context.HttpContext.RequestServices.GetRequiredService<DbContext>().Database.BeginTransactionAsync();
        if ((await next()).Exception == null) await transaction.CommitAsync();
    }

    /// <summary>
    /// Here an authorization failure always gives 403 and other errors pass through unhandled; ABP
    /// gives 401 to anonymous callers and writes a JSON error body.
    /// </summary>
    public void OnException(ExceptionContext context) => context.Result = context.Exception switch
    {
        EntityNotFoundException => new NotFoundResult(),
        AbpAuthorizationException => new StatusCodeResult(403),
        _ => null
    };

    private static string Kebab(string name) => Regex.Replace(name, "(?<!^)[A-Z]", "-$0").ToLower();
}
