/*
 * Exposes create, read, update, delete and paged list operations on high formwork clients through
 * ABP's CrudAppService, with permission policies checked on each call. It adds an unpaged list of
 * every client.
 */
using Zalvotia.Ics.HighFormwork.Clients.Dtos;
using System;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace Zalvotia.Ics.HighFormwork.Clients;

public class HighFormworkClientAppService :
    CrudAppService<
        HighFormworkClient,
        HighFormworkClientDto,
        Guid,
        PagedAndSortedResultRequestDto,
        CreateUpdateHighFormworkClientDto,
        CreateUpdateHighFormworkClientDto>,
    IHighFormworkClientAppService
{
    /// <summary>
    /// Get and GetList share one policy name, while create, update and delete each need their own
    /// sub-policy. The base class checks these before it runs each operation.
    /// </summary>
    protected override string GetPolicyName { get; set; } = "HighFormwork.HighFormworkClient";
    protected override string GetListPolicyName { get; set; } = "HighFormwork.HighFormworkClient";
    protected override string CreatePolicyName { get; set; } = "HighFormwork.HighFormworkClient.Create";
    protected override string UpdatePolicyName { get; set; } = "HighFormwork.HighFormworkClient.Update";
    protected override string DeletePolicyName { get; set; } = "HighFormwork.HighFormworkClient.Delete";
    private readonly IHighFormworkClientRepository _repository;

    public HighFormworkClientAppService(IHighFormworkClientRepository repository)
        : base(repository)
    {
        _repository = repository;
    }

    /// <summary>
    /// Loads every client with no paging, sorting or filtering, unlike the inherited GetListAsync.
    /// It maps them with the base list mapping, so the size of the result grows with the table.
    /// </summary>
    public virtual async Task<ListResultDto<HighFormworkClientDto>> GetAllListAsync()
    {
        var list = await _repository.GetListAsync();
        return new ListResultDto<HighFormworkClientDto>(
            await MapToGetListOutputDtosAsync(list)
        );
    }
}
