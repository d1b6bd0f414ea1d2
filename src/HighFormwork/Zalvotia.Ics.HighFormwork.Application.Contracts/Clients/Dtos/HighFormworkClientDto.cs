namespace Zalvotia.Ics.HighFormwork.Clients.Dtos;

public class HighFormworkClientDto : EntityDto<Guid>
{
    public string Name { get; set; }
}

public class CreateUpdateHighFormworkClientDto
{
    public string Name { get; set; }
}

public class HighFormworkClientNodeDto : EntityDto<Guid>
{
    public Guid ClientId { get; set; }
    public string ClientName { get; set; }
    public string DeviceNo { get; set; }
}

public class CreateUpdateHighFormworkClientNodeDto
{
    public Guid ClientId { get; set; }
    public string DeviceNo { get; set; }
}
