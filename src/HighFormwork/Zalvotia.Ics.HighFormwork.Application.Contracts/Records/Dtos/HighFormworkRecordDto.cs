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

public class HighFormworkRecordPagedAndSortedResultRequestDto : PagedAndSortedResultRequestDto
{
    public Guid? ClientId { get; set; }
    public bool OnlyAlarm { get; set; }
    public DateTime? StartTime { get; set; }
    public DateTime? EndTime { get; set; }
}

public class HighFormworkRecordRequestDto
{
    public Guid ClientId { get; set; }
    public DateTime StartTime { get; set; }
    public DateTime EndTime { get; set; }
}

public class CloseHighFormworkRecordDto
{
    public bool IsClosed { get; set; }
    public DateTime? CloseTime { get; set; }
    public Guid? CloserId { get; set; }
    public string CloserName { get; set; }
    public string ProblemReason { get; set; }
    public string TreatmentMethod { get; set; }
    public string ProcessingResults { get; set; }
}
