namespace Zalvotia.Ics.HighFormwork.Clients;

public class HighFormworkClient : Entity<Guid>
{
    public string Name { get; set; }
}

public class HighFormworkClientNode : Entity<Guid>
{
    public Guid ClientId { get; set; }
    public string DeviceNo { get; set; }
}
