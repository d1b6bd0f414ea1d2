using Microsoft.AspNetCore.Builder;
using Zalvotia.Ics.HighFormwork.Clients;
using Xunit;

namespace Zalvotia.Ics.HighFormwork;

public class HighFormworkTests
{
    private readonly IServiceProvider _services;

    public HighFormworkTests()
    {
        var builder = WebApplication.CreateBuilder();
        builder.Configuration["ConnectionStrings:Default"] = $"Data Source={Path.GetTempFileName()}";
        builder.Services.AddApplication<HighFormworkHttpApiHostModule>();
        _services = builder.Build().Services.CreateScope().ServiceProvider;
        Get<HighFormworkDbContext>().Database.EnsureCreated();
    }

    private T Get<T>() => _services.GetRequiredService<T>();

    [Fact]
    public async Task Clients_are_created_updated_read_paged_and_deleted()
    {
        var service = Get<HighFormworkClientAppService>();
        var client = await service.CreateAsync(new("A"));
        await service.CreateAsync(new("B"));
        await service.UpdateAsync(client.Id, new("C"));
        Assert.Equal("C", (await service.GetAsync(client.Id)).Name);

        var page = await service.GetListAsync(new() { Sorting = "Name desc", MaxResultCount = 1 });
        Assert.Equal(2, page.TotalCount);
        Assert.Equal("C", Assert.Single(page.Items).Name);

        await service.DeleteAsync(client.Id);
        Assert.Equal("B", Assert.Single((await service.GetAllListAsync()).Items).Name);
    }

    [Fact]
    public async Task Nodes_carry_their_client_name_and_need_a_known_client()
    {
        var client = await Get<HighFormworkClientAppService>().CreateAsync(new("A"));
        var service = Get<HighFormworkClientNodeAppService>();

        Assert.Equal("A", (await service.CreateAsync(new(client.Id, "D1"))).ClientName);
        await Assert.ThrowsAsync<EntityNotFoundException>(() => service.CreateAsync(new(Guid.NewGuid(), "D2")));
        Assert.Equal("D1", Assert.Single((await service.GetAllListAsync(client.Id)).Items).DeviceNo);
    }
}
