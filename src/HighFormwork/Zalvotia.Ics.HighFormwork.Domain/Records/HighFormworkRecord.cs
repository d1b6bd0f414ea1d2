/*
 * Stored high-formwork reading: device number, a record time and a server time, five double
 * values, five integer alarm fields and seven closing fields. Its repository adds a cache that
 * holds one record per device number beside the table.
 */
namespace Zalvotia.Ics.HighFormwork.Records;

public class HighFormworkRecord : Entity<Guid>
{
    public string DeviceNo { get; set; }
    public DateTime RecordTime { get; set; }
    public DateTime ServerTime { get; set; }
    public double Weight { get; set; }
    public double Hor { get; set; }
    public double Vert { get; set; }
    public double Ha { get; set; }
    public double Va { get; set; }
    public int AlarmSP { get; set; }
    public int AlarmCJ { get; set; }
    public int AlarmLGQJ { get; set; }
    public int AlarmSPQJ { get; set; }
    public int AlarmWei { get; set; }
    public bool IsClosed { get; set; }
    public DateTime? CloseTime { get; set; }
    public Guid? CloserId { get; set; }
    public string CloserName { get; set; }
    public string ProblemReason { get; set; }
    public string TreatmentMethod { get; set; }
    public string ProcessingResults { get; set; }
}

public class HighFormworkRecordEto;

public interface IHighFormworkRecordRepository : IRepository<HighFormworkRecord, Guid>
{
    /// <summary>
    /// The EF implementation returns null when nothing is cached under the device number.
    /// </summary>
    Task<HighFormworkRecord> GetCacheAsync(string deviceNo);
    Task SetCacheAsync(string deviceNo, HighFormworkRecord record);
}
