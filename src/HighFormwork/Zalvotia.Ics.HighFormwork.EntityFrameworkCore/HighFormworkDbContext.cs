/*
 * EF Core persistence on SQLite for clients, nodes and records, plus a per-device JSON cache of
 * records in IDistributedCache. The module registers HighFormworkDbContext under the base
 * DbContext service, and EF Core forwards the concrete type to that same scoped instance, so the
 * action filter's transaction and the repositories share one context.
 */
using System.Text.Json;
using Microsoft.Extensions.Caching.Distributed;
using Zalvotia.Ics.HighFormwork.Clients;
using Zalvotia.Ics.HighFormwork.Records;

namespace Zalvotia.Ics.HighFormwork;

[DependsOn(typeof(HighFormworkDomainModule))]
public class HighFormworkEntityFrameworkCoreModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        // The Default connection string is read through the provider each time options are built.
        context.Services.AddDbContext<DbContext, HighFormworkDbContext>((provider, options) =>
            options.UseSqlite(provider.GetRequiredService<IConfiguration>().GetConnectionString("Default")));
    }
}

public class HighFormworkDbContext(DbContextOptions<HighFormworkDbContext> options) : DbContext(options)
{
    public DbSet<HighFormworkRecord> HighFormworkRecords { get; set; }
    public DbSet<HighFormworkClient> HighFormworkClients { get; set; }
    public DbSet<HighFormworkClientNode> HighFormworkClientNodes { get; set; }
}

public class HighFormworkClientRepository(HighFormworkDbContext dbContext)
    : EfCoreRepository<HighFormworkDbContext, HighFormworkClient, Guid>(dbContext), IHighFormworkClientRepository;

public class HighFormworkClientNodeRepository(HighFormworkDbContext dbContext)
    : EfCoreRepository<HighFormworkDbContext, HighFormworkClientNode, Guid>(dbContext), IHighFormworkClientNodeRepository
{
    /// <summary>
    /// A null clientId drops the filter and returns every node's device number; duplicates are
    /// kept.
    /// </summary>
    public Task<string[]> GetDeviceNoArray(Guid? clientId) =>
        DbContext.HighFormworkClientNodes.Where(x => clientId == null || x.ClientId == clientId).Select(x => x.DeviceNo).ToArrayAsync();

    public Task<List<HighFormworkClientNode>> GetListAsync(Guid clientId) =>
        DbContext.HighFormworkClientNodes.Where(x => x.ClientId == clientId).ToListAsync();
}

public class HighFormworkRecordRepository(HighFormworkDbContext dbContext, IDistributedCache cache)
    : EfCoreRepository<HighFormworkDbContext, HighFormworkRecord, Guid>(dbContext), IHighFormworkRecordRepository
{
    /// <summary>
    /// A cache miss gives null. A hit is deserialized from UTF-8 JSON bytes, with Id included
    /// through its JsonInclude setter.
    /// </summary>
    public async Task<HighFormworkRecord> GetCacheAsync(string deviceNo) =>
        await cache.GetAsync(deviceNo) is { } json ? JsonSerializer.Deserialize<HighFormworkRecord>(json) : null;

    /// <summary>
    /// Overwrites any entry for the device, with default entry options and so no expiry.
    /// </summary>
    public Task SetCacheAsync(string deviceNo, HighFormworkRecord record) => cache.SetAsync(deviceNo, JsonSerializer.SerializeToUtf8Bytes(record));
}
