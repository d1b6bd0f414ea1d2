/*
 * Provides CRUD operations on client nodes and fills each single-node DTO with the name of its
 * parent client. Client names are looked up through a second repository injected beside the node
 * repository. GetAllListAsync returns the nodes of one client without paging.
 */
using Zalvotia.Ics.HighFormwork.Clients.Dtos;
using System;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.HighFormwork.Clients;

public class HighFormworkClientNodeAppService :
    CrudAppService<
        HighFormworkClientNode,
        HighFormworkClientNodeDto,
        Guid,
        PagedAndSortedResultRequestDto,
        CreateUpdateHighFormworkClientNodeDto,
        CreateUpdateHighFormworkClientNodeDto>,
    IHighFormworkClientNodeAppService
{
    /// <summary>
    /// Nodes use the same policy names as clients, so a permission granted on clients also governs
    /// these node operations.
    /// </summary>
    protected override string GetPolicyName { get; set; } = "HighFormwork.HighFormworkClient";
    protected override string GetListPolicyName { get; set; } = "HighFormwork.HighFormworkClient";
    protected override string CreatePolicyName { get; set; } = "HighFormwork.HighFormworkClient.Create";
    protected override string UpdatePolicyName { get; set; } = "HighFormwork.HighFormworkClient.Update";
    protected override string DeletePolicyName { get; set; } = "HighFormwork.HighFormworkClient.Delete";
    private readonly IHighFormworkClientNodeRepository _repository;
    private readonly IHighFormworkClientRepository _clientRepository;

    public HighFormworkClientNodeAppService(IHighFormworkClientNodeRepository repository, IHighFormworkClientRepository clientRepository)
        : base(repository)
    {
        _repository = repository;
        _clientRepository = clientRepository;
    }

    /// <summary>
    /// Runs the base mapping first, so that ClientId is already set on the DTO. It then loads that
    /// client and copies its Name into ClientName, which costs one extra repository call each time
    /// a single node is mapped.
    /// </summary>
    protected override async Task<HighFormworkClientNodeDto> MapToGetOutputDtoAsync(HighFormworkClientNode entity)
    {
        var dto = await base.MapToGetOutputDtoAsync(entity);
        var client = await _clientRepository.GetAsync(dto.ClientId);
        if (client != null)
        {
            dto.ClientName = client.Name;
        }
        return dto;
    }

    /// <summary>
    /// Passes clientId to the node repository's overload to filter the nodes. The result goes
    /// through MapToGetListOutputDtosAsync rather than through the single-item override above.
    /// </summary>
    public virtual async Task<ListResultDto<HighFormworkClientNodeDto>> GetAllListAsync(Guid clientId)
    {
        var list = await _repository.GetListAsync(clientId);
        return new ListResultDto<HighFormworkClientNodeDto>(
            await MapToGetListOutputDtosAsync(list)
        );
    }

}
