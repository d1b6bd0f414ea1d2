/*
 * Collects one MessageNumberInfo from each registered contributor, awaiting them one at a time in
 * enumeration order; with no contributors the list is empty.
 */
namespace Zalvotia.Ics.MessageNumber.Toolbars;

public class MessageNumberModule : AbpModule;

public class MessageNumberAppService(IEnumerable<IMessageNumberAppServiceContributor> contributors) : ApplicationService
{
    public async Task<ListResultDto<MessageNumberInfo>> GetListAsync()
    {
        var items = new List<MessageNumberInfo>();
        foreach (var contributor in contributors) items.Add(await contributor.GetInfoAsync());
        return new ListResultDto<MessageNumberInfo>(items);
    }
}
