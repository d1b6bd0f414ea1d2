namespace Zalvotia.Ics.HighFormwork.Records;

public interface IHighFormworkRecordRepository : IRepository<HighFormworkRecord, Guid>
{
    Task<HighFormworkRecord> GetCacheAsync(string deviceNo);
    Task SetCacheAsync(string deviceNo, HighFormworkRecord record);
}
