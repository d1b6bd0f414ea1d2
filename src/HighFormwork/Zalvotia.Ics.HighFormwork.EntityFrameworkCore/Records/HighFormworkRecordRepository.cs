using System.Text.Json;
using Microsoft.Extensions.Caching.Distributed;

namespace Zalvotia.Ics.HighFormwork.Records;

public class HighFormworkRecordRepository(HighFormworkDbContext dbContext, IDistributedCache cache)
    : EfCoreRepository<HighFormworkDbContext, HighFormworkRecord, Guid>(dbContext), IHighFormworkRecordRepository
{
    public async Task<HighFormworkRecord> GetCacheAsync(string deviceNo)
    {
        var json = await cache.GetStringAsync(deviceNo);
        return json == null ? null : JsonSerializer.Deserialize<HighFormworkRecord>(json);
    }

    public Task SetCacheAsync(string deviceNo, HighFormworkRecord record) =>
        cache.SetStringAsync(deviceNo, JsonSerializer.Serialize(record));
}
