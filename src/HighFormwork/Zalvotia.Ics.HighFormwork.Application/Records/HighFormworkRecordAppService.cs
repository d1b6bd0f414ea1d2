/*
 * Serves read access to formwork monitoring records, with list queries limited to the device
 * numbers of one client's nodes as resolved through the node repository. The paged query narrows
 * records by alarm flags and by a half-open time window. The custom list methods load records in
 * three ways: the latest record per device from the record repository's cache, the raw history
 * sorted by time, or ten-minute report buckets computed in memory from that history. Closing a
 * record is the only write, and it is guarded by its own policy.
 */
using Zalvotia.Ics.HighFormwork.Clients;
using Zalvotia.Ics.HighFormwork.Records.Dtos;
using Microsoft.AspNetCore.Authorization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.HighFormwork.Records;

public class HighFormworkRecordAppService :
    ReadOnlyAppService<HighFormworkRecord, HighFormworkRecordDto, Guid, HighFormworkRecordPagedAndSortedResultRequestDto>, IHighFormworkRecordAppService
{
    /// <summary>
    /// Single-record and paged reads share one policy name, and the custom list methods below check
    /// that same name explicitly through CheckPolicyAsync.
    /// </summary>
    protected override string GetPolicyName { get; set; } = "HighFormwork.HighFormworkRecord";
    protected override string GetListPolicyName { get; set; } = "HighFormwork.HighFormworkRecord";
    
    private readonly IHighFormworkRecordRepository _repository;
    private readonly IHighFormworkClientRepository _clientRepository;
    private readonly IHighFormworkClientNodeRepository _clientNodeRepository;
    
    public HighFormworkRecordAppService(
        IHighFormworkRecordRepository repository
        , IHighFormworkClientRepository clientRepository
        , IHighFormworkClientNodeRepository clientNodeRepository
        )
        : base(repository)
    {
        _repository = repository;
        _clientRepository = clientRepository;
        _clientNodeRepository = clientNodeRepository;
    }

    /// <summary>
    /// Records are kept only if their DeviceNo is in the client's device array. They can then be
    /// narrowed to rows with any of the five alarm flags equal to 1, and to a window from StartTime
    /// inclusive to EndTime exclusive.
    /// </summary>
    protected override async Task<IQueryable<HighFormworkRecord>> CreateFilteredQueryAsync(HighFormworkRecordPagedAndSortedResultRequestDto input)
    {
        // The array is awaited before the query is built and then used by the Contains filter; an
        // empty array matches no record.
        string[] deviceNoArr =await _clientNodeRepository.GetDeviceNoArray(input.ClientId);
        return (await base.CreateFilteredQueryAsync(input))
            .Where(x => deviceNoArr.Contains(x.DeviceNo))
            .WhereIf(input.OnlyAlarm, x => x.AlarmSP == 1 
                                           || x.AlarmCJ == 1 
                                           || x.AlarmLGQJ == 1 
                                           || x.AlarmSPQJ == 1 
                                           || x.AlarmWei == 1)
            .WhereIf(input.StartTime.HasValue, x => x.RecordTime >= input.StartTime)
            .WhereIf(input.EndTime.HasValue, x => x.RecordTime <input.EndTime);
    }
    
    /// <summary>
    /// Returns one DTO per node of the client, read from the record repository's cache keyed by
    /// device number rather than from stored history.
    /// </summary>
    public virtual async Task<ListResultDto<HighFormworkRecordDto>> GetCurrentListAsync(Guid clientId)
    {
        await CheckPolicyAsync(GetListPolicyName);
        var list = await _clientNodeRepository.GetListAsync(clientId);
        //获取设备号
        //缓存中获取数据，
        List<HighFormworkRecordDto> dtos = new List<HighFormworkRecordDto>();
        foreach (var node in list)
        {
            var record = await _repository.GetCacheAsync(node.DeviceNo);
            HighFormworkRecordDto dto;
            // On a cache miss the caller gets a placeholder DTO stamped with the current local
            // time. A separate new entity with the same fields is written to the cache, so a later
            // call can find that device there.
            if (record is not null)
            {
                dto = ObjectMapper.Map<HighFormworkRecord, HighFormworkRecordDto>(record);
            }
            else
            {
                dto = new HighFormworkRecordDto
                {
                    DeviceNo = node.DeviceNo,
                    RecordTime = DateTime.Now,
                    ServerTime = DateTime.Now
                };

                CreateUpdateHighFormworkRecordDto createUpdateHighFormworkRecordDto = new()
                {
                    DeviceNo = node.DeviceNo,
                    RecordTime = DateTime.Now,
                    ServerTime = DateTime.Now
                };
                
                // This mapping uses the CreateUpdate map, which copies only the members the DTO
                // has.
                var entity = ObjectMapper.Map<CreateUpdateHighFormworkRecordDto,HighFormworkRecord>(createUpdateHighFormworkRecordDto);
                await _repository.SetCacheAsync(entity.DeviceNo, entity);
            }


            dtos.Add(dto);
        }
        
        return new ListResultDto<HighFormworkRecordDto>(dtos);
    }

    /// <summary>
    /// 查询历史数据
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    public virtual async Task<ListResultDto<HighFormworkRecordDto>> GetAllListAsync(HighFormworkRecordRequestDto input)
    {
        await CheckPolicyAsync(GetListPolicyName);
        var list = await _clientNodeRepository.GetListAsync(input.ClientId);
        string[] deviceNoArr= list.Select(item => item.DeviceNo).ToArray();
     
        var query = await _repository.GetQueryableAsync();
        
        // Loads the raw history for all of the client's devices, unpaged and sorted by RecordTime
        // ascending, within StartTime inclusive to EndTime exclusive. A client with no nodes gives
        // an empty array and therefore no rows.
        var items = await _repository.AsyncExecuter.ToListAsync(query
            .Where(x =>deviceNoArr.Contains(x.DeviceNo) && x.RecordTime >= input.StartTime && x.RecordTime <input.EndTime)
            .OrderBy(x => x.RecordTime));
        
        return new ListResultDto<HighFormworkRecordDto>(
           await MapToGetListOutputDtosAsync(items)
        );
    }
    
    /// <summary>
    /// Builds a report grid of ten-minute buckets from StartTime up to EndTime, with one DTO per
    /// bucket per device in node order. For example, a one-hour range with three devices gives 6 ×
    /// 3 = 18 rows, whether or not any data exists.
    /// </summary>
    public virtual async Task<ListResultDto<HighFormworkRecordDto>> GetReportListAsync(HighFormworkRecordRequestDto input)
    {
        await CheckPolicyAsync(GetListPolicyName);
        var list = await _clientNodeRepository.GetListAsync(input.ClientId);
        string[] deviceNoArr= list.Select(item => item.DeviceNo).ToArray();
     
        var query = await _repository.GetQueryableAsync();
        
        // All matching records are loaded once here and then bucketed in memory below.
        var items = await _repository.AsyncExecuter.ToListAsync(query
            .Where(x =>deviceNoArr.Contains(x.DeviceNo) && x.RecordTime >= input.StartTime && x.RecordTime <input.EndTime)
            .OrderBy(x => x.RecordTime));

        List<HighFormworkRecordDto> dtoList = new List<HighFormworkRecordDto>();
        var currentTime = input.StartTime;
        //每10分钟一笔记录
        var diffTime = TimeSpan.FromMinutes(10);
        
        // If StartTime is not before EndTime, the loop never runs and the list is empty. The last
        // bucket may reach past EndTime, but the query has already excluded records after EndTime.
        while (currentTime < input.EndTime)
        {
            foreach (var deviceNo in deviceNoArr)
            {
                var dto = new HighFormworkRecordDto
                {
                    DeviceNo = deviceNo,
                    RecordTime = currentTime
                };
                // The DTO is added before its values are filled, so a bucket with no records keeps
                // only DeviceNo and RecordTime.
                dtoList.Add(dto);
                
                // Each bucket spans currentTime inclusive to currentTime plus 600 seconds
                // exclusive, so a record exactly on a boundary falls into the later bucket.
                var datas = items
                    .Where(x => x.DeviceNo == deviceNo&& x.RecordTime >= currentTime&& x.RecordTime <currentTime.AddSeconds(diffTime.TotalSeconds)).ToList();
                if(datas!=null && datas.Count>0)
                {
                    // For each measure the value reported is whichever extreme has the larger
                    // magnitude. For example, weights -5, 2 and 3 give max 3 and min -5; since |3|
                    // > |-5| is false, the result is -5. On a tie, such as 2 and -2, the minimum
                    // wins.
                    var max = datas.Max(x => x.Weight);
                    var min = datas.Min(x => x.Weight);
                    dto.Weight = Math.Abs(max)>Math.Abs(min)?max:min;

                    var maxHor = datas.Max(x => x.Hor);
                    var minHor = datas.Min(x => x.Hor);
                    dto.Hor = Math.Abs(maxHor)>Math.Abs(minHor)?maxHor:minHor;

                    var maxVert = datas.Max(x => x.Vert);
                    var minVert = datas.Min(x => x.Vert);
                    dto.Vert = Math.Abs(maxVert)>Math.Abs(minVert)?maxVert:minVert;
                    
                    var maxHa = datas.Max(x => x.Ha);
                    var minHa = datas.Min(x => x.Ha);
                    dto.Ha = Math.Abs(maxHa)>Math.Abs(minHa)?maxHa:minHa;
                    
                    var maxVa = datas.Max(x => x.Va);
                    var minVa = datas.Min(x => x.Va);
                    dto.Va = Math.Abs(maxVa)>Math.Abs(minVa)?maxVa:minVa;
                }
            }
            currentTime = currentTime.AddSeconds(diffTime.TotalSeconds);
        }
        
        return new ListResultDto<HighFormworkRecordDto>(dtoList);
    }
    
    /// <summary>
    /// Overwrites every close field with the input's values, including empty ones, saves the entity
    /// through the repository, and returns it mapped with the standard single-record output
    /// mapping.
    /// </summary>
    [Authorize("HighFormwork.HighFormworkRecord.Close")]
    public async Task<HighFormworkRecordDto> CloaseAsync(Guid id, CloseHighFormworkRecordDto input)
    {
        var entity = await _repository.GetAsync(id);
        entity.IsClosed = input.IsClosed;
        entity.CloseTime = input.CloseTime;
        entity.CloserId = input.CloserId;
        entity.CloserName = input.CloserName;
        entity.ProblemReason = input.ProblemReason;
        entity.TreatmentMethod = input.TreatmentMethod;
        entity.ProcessingResults = input.ProcessingResults;
        
        entity = await _repository.UpdateAsync(entity);
        
        return await MapToGetOutputDtoAsync(entity);
    }
}
