// ABP stand-in: application service base classes.
using System.Linq.Dynamic.Core;
using AutoMapper;
using Volo.Abp.Authorization;

namespace Volo.Abp.Application.Services;

public interface IApplicationService : ITransientDependency;

public abstract class ApplicationService : IApplicationService
{
    public IServiceProvider ServiceProvider { get; set; }
    protected Type LocalizationResource { get; set; }
    protected Type ObjectMapperContext { get; set; }
    /// <summary>
    /// Resolves AutoMapper directly and ignores ObjectMapperContext, unlike ABP's context-aware
    /// IObjectMapper.
    /// </summary>
    protected IMapper ObjectMapper => ServiceProvider.GetRequiredService<IMapper>();

    /// <summary>
    /// Only a null name skips the check here; ABP also skips an empty policy name.
    /// </summary>
    protected internal async Task CheckPolicyAsync(string policyName)
    {
        if (policyName != null && !await ServiceProvider.GetRequiredService<IPermissionChecker>().IsGrantedAsync(policyName))
            throw new AbpAuthorizationException(policyName);
    }
}

public abstract class ReadOnlyAppService<TEntity, TEntityDto, TKey, TGetListInput>(IRepository<TEntity, TKey> repository)
    : ApplicationService where TGetListInput : PagedAndSortedResultRequestDto
{
    protected IRepository<TEntity, TKey> Repository { get; } = repository;
    protected virtual string GetPolicyName { get; set; }
    protected virtual string GetListPolicyName { get; set; }

    public virtual async Task<TEntityDto> GetAsync(TKey id)
    {
        await CheckPolicyAsync(GetPolicyName);
        return await MapToGetOutputDtoAsync(await Repository.GetAsync(id));
    }

    public virtual async Task<PagedResultDto<TEntityDto>> GetListAsync(TGetListInput input)
    {
        await CheckPolicyAsync(GetListPolicyName);
        var query = await CreateFilteredQueryAsync(input);
        var page = query.OrderBy(input.Sorting ?? "Id").Skip(input.SkipCount).Take(input.MaxResultCount);
        return new(await query.CountAsync(), await MapToGetListOutputDtosAsync(await page.ToListAsync()));
    }

    protected virtual Task<IQueryable<TEntity>> CreateFilteredQueryAsync(TGetListInput input) => Repository.GetQueryableAsync();

    protected virtual Task<TEntityDto> MapToGetOutputDtoAsync(TEntity entity) => Task.FromResult(ObjectMapper.Map<TEntity, TEntityDto>(entity));

    protected async Task<List<TEntityDto>> MapToGetListOutputDtosAsync(List<TEntity> entities)
    {
        var dtos = new List<TEntityDto>();
        foreach (var entity in entities) dtos.Add(await MapToGetOutputDtoAsync(entity));
        return dtos;
    }
}

public abstract class CrudAppService<TEntity, TEntityDto, TKey, TGetListInput, TCreateInput, TUpdateInput>(IRepository<TEntity, TKey> repository)
    : ReadOnlyAppService<TEntity, TEntityDto, TKey, TGetListInput>(repository)
    where TGetListInput : PagedAndSortedResultRequestDto
{
    protected virtual string CreatePolicyName { get; set; }
    protected virtual string UpdatePolicyName { get; set; }
    protected virtual string DeletePolicyName { get; set; }

    public virtual async Task<TEntityDto> CreateAsync(TCreateInput input)
    {
        await CheckPolicyAsync(CreatePolicyName);
        return await MapToGetOutputDtoAsync(await Repository.InsertAsync(ObjectMapper.Map<TEntity>(input)));
    }

    public virtual async Task<TEntityDto> UpdateAsync(TKey id, TUpdateInput input)
    {
        await CheckPolicyAsync(UpdatePolicyName);
        return await MapToGetOutputDtoAsync(await Repository.UpdateAsync(ObjectMapper.Map(input, await Repository.GetAsync(id))));
    }

    public virtual async Task DeleteAsync(TKey id)
    {
        await CheckPolicyAsync(DeletePolicyName);
        await Repository.DeleteAsync(id);
    }
}
