/*
 * Client and node transfer shapes: read DTOs take Guid ids from EntityDto, create/update records
 * carry no id, and node reads add a ClientName.
 */
namespace Zalvotia.Ics.HighFormwork.Clients.Dtos;

public class HighFormworkClientDto : EntityDto<Guid>
{
    public string Name { get; set; }
}

public record CreateUpdateHighFormworkClientDto(string Name);

public class HighFormworkClientNodeDto : EntityDto<Guid>
{
    public Guid ClientId { get; set; }
    public string ClientName { get; set; }
    public string DeviceNo { get; set; }
}

public record CreateUpdateHighFormworkClientNodeDto(Guid ClientId, string DeviceNo);
