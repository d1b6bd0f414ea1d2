namespace Zalvotia.Ics.HighFormwork.Clients;

public interface IHighFormworkClientRepository : IRepository<HighFormworkClient, Guid>;

public interface IHighFormworkClientNodeRepository : IRepository<HighFormworkClientNode, Guid>
{
    Task<string[]> GetDeviceNoArray(Guid? clientId);
    Task<List<HighFormworkClientNode>> GetListAsync(Guid clientId);
}
