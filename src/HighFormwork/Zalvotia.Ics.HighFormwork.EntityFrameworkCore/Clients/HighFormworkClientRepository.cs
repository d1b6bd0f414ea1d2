namespace Zalvotia.Ics.HighFormwork.Clients;

public class HighFormworkClientRepository(HighFormworkDbContext dbContext)
    : EfCoreRepository<HighFormworkDbContext, HighFormworkClient, Guid>(dbContext), IHighFormworkClientRepository;

public class HighFormworkClientNodeRepository(HighFormworkDbContext dbContext)
    : EfCoreRepository<HighFormworkDbContext, HighFormworkClientNode, Guid>(dbContext), IHighFormworkClientNodeRepository
{
    public Task<string[]> GetDeviceNoArray(Guid? clientId) =>
        DbContext.HighFormworkClientNodes.Where(x => clientId == null || x.ClientId == clientId).Select(x => x.DeviceNo).ToArrayAsync();

    public Task<List<HighFormworkClientNode>> GetListAsync(Guid clientId) =>
        DbContext.HighFormworkClientNodes.Where(x => x.ClientId == clientId).ToListAsync();
}
