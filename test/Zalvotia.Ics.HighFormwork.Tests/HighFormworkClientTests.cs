using Zalvotia.Ics.HighFormwork.Clients;

namespace Zalvotia.Ics.HighFormwork;

public class HighFormworkClientTests : HighFormworkTestBase
{
    [Fact]
    public async Task Clients_are_created_updated_read_paged_and_deleted()
    {
        var service = Get<HighFormworkClientAppService>();
        var client = await service.CreateAsync(new() { Name = "A" });
        await service.CreateAsync(new() { Name = "B" });
        await service.UpdateAsync(client.Id, new() { Name = "C" });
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
        var client = await Get<HighFormworkClientAppService>().CreateAsync(new() { Name = "A" });
        var service = Get<HighFormworkClientNodeAppService>();

        Assert.Equal("A", (await service.CreateAsync(new() { ClientId = client.Id, DeviceNo = "D1" })).ClientName);
        await Assert.ThrowsAsync<EntityNotFoundException>(() => service.CreateAsync(new() { ClientId = Guid.NewGuid(), DeviceNo = "D2" }));
        Assert.Equal("D1", Assert.Single((await service.GetAllListAsync(client.Id)).Items).DeviceNo);
    }
}
