/*
 * Reports a message count for the high formwork module. It gathers device numbers from the client
 * node repository, counts the records from those devices that have any of five alarm flags equal
 * to 1, and returns that count with a localized menu name under a fixed key.
 */
using Microsoft.Extensions.Localization;
using Zalvotia.Ics.HighFormwork.Clients;
using Zalvotia.Ics.HighFormwork.Records;
using System;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.DependencyInjection;
using Zalvotia.Ics.MessageNumber.Toolbars;
using Zalvotia.Ics.HighFormwork.Localization;

namespace Zalvotia.Ics.HighFormwork.MessageNumber;

public class HighFormworkMessageNumberAppServiceContributor(
    IStringLocalizer<HighFormworkResource> localizer,
    IHighFormworkRecordRepository repository,
    IHighFormworkClientNodeRepository clientNodeRepository
    ) : IMessageNumberAppServiceContributor,ITransientDependency
{
    private readonly IStringLocalizer<HighFormworkResource> L = localizer;
    private readonly IHighFormworkRecordRepository _repository = repository;
    private readonly IHighFormworkClientNodeRepository _clientNodeRepository = clientNodeRepository;

    public async Task<MessageNumberInfo> GetInfoAsync()
    {
        // The argument is passed as null, and the device numbers that come back limit which
        // records are counted.
        var deviceNoArr = await _clientNodeRepository.GetDeviceNoArray(null);
        var queryable = await _repository.GetQueryableAsync();
        // The flags are joined with OR, so a record counts once even when several flags equal 1. A
        // flag value other than 1, such as 2, does not count. An empty device array matches no
        // record, so the count is 0.
        var count =  await _repository.AsyncExecuter.CountAsync(queryable.Where(x=>deviceNoArr.Contains(x.DeviceNo)&&(x.AlarmSP==1  || x.AlarmCJ == 1 || x.AlarmLGQJ == 1 || x.AlarmSPQJ == 1 || x.AlarmWei == 1)));
        return new MessageNumberInfo()
        {
            Key = "HighFormwork",
            Name = L["Menu:HighFormwork"],
            Count = count
        };
    }
}
