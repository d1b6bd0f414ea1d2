using Zalvotia.Ics.HighFormwork.Clients;
using Zalvotia.Ics.HighFormwork.Records;

namespace Zalvotia.Ics.HighFormwork;

public class HighFormworkDbContext(DbContextOptions<HighFormworkDbContext> options) : DbContext(options)
{
    public DbSet<HighFormworkRecord> HighFormworkRecords { get; set; }
    public DbSet<HighFormworkClient> HighFormworkClients { get; set; }
    public DbSet<HighFormworkClientNode> HighFormworkClientNodes { get; set; }
}
