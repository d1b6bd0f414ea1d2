namespace Zalvotia.Ics.HighFormwork;

public abstract class HighFormworkTestBase : IDisposable
{
    private readonly string _databasePath = Path.GetTempFileName();
    private readonly IServiceScope _scope;

    protected HighFormworkTestBase()
    {
        var configuration = new ConfigurationBuilder().AddJsonFile("appsettings.json")
            .AddInMemoryCollection([new("ConnectionStrings:Default", $"Data Source={_databasePath}")]).Build();
        _scope = new ServiceCollection().AddLogging().AddSingleton<IConfiguration>(configuration)
            .AddApplication<HighFormworkHttpApiHostModule>().BuildServiceProvider().CreateScope();
        Get<HighFormworkDbContext>().Database.EnsureCreated();
    }

    protected T Get<T>() => _scope.ServiceProvider.GetRequiredService<T>();

    public void Dispose() => File.Delete(_databasePath);
}
