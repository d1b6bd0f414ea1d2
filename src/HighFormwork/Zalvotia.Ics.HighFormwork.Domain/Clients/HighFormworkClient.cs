/*
 * Client and device-node entities keyed by Guid. A node refers to its client only by a ClientId
 * value, with no navigation property, and its repository adds per-client lookups.
 */
namespace Zalvotia.Ics.HighFormwork.Clients;

public class HighFormworkClient : Entity<Guid>
{
    public string Name { get; set; }
}

public class HighFormworkClientNode : Entity<Guid>
{
    public Guid ClientId { get; set; }
    public string DeviceNo { get; set; }
}

public interface IHighFormworkClientRepository : IRepository<HighFormworkClient, Guid>;

public interface IHighFormworkClientNodeRepository : IRepository<HighFormworkClientNode, Guid>
{
    Task<string[]> GetDeviceNoArray(Guid? clientId);
    Task<List<HighFormworkClientNode>> GetListAsync(Guid clientId);
}
