/*
 * Record transfer shapes. The read DTO carries every HighFormworkRecord field plus Id, while the
 * create/update DTO carries only the device number and two timestamps. The positional request
 * records add client, alarm-only and time filters to paging, ask for one client over a fixed span,
 * and carry the seven closing fields.
 */
namespace Zalvotia.Ics.HighFormwork.Records.Dtos;

public class HighFormworkRecordDto : EntityDto<Guid>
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

public class CreateUpdateHighFormworkRecordDto
{
    public string DeviceNo { get; set; }
    public DateTime RecordTime { get; set; }
    public DateTime ServerTime { get; set; }
}

/// <summary>
/// The positional filters sit beside the inherited paging fields, which stay at SkipCount 0 and
/// MaxResultCount 10 unless set by initializer.
/// </summary>
public record HighFormworkRecordPagedAndSortedResultRequestDto(Guid? ClientId, bool OnlyAlarm, DateTime? StartTime, DateTime? EndTime)
    : PagedAndSortedResultRequestDto;

public record HighFormworkRecordRequestDto(Guid ClientId, DateTime StartTime, DateTime EndTime);

public record CloseHighFormworkRecordDto(
    bool IsClosed, DateTime? CloseTime, Guid? CloserId, string CloserName, string ProblemReason, string TreatmentMethod, string ProcessingResults);
