/*
 * Each contributor supplies one MessageNumberInfo: a key, a name and a count.
 */
namespace Zalvotia.Ics.MessageNumber.Toolbars;

public interface IMessageNumberAppServiceContributor
{
    Task<MessageNumberInfo> GetInfoAsync();
}

public class MessageNumberInfo
{
    public string Key { get; set; }
    public string Name { get; set; }
    public int Count { get; set; }
}
