/*
 * Integration tests that build the full host module graph on a throwaway SQLite file and call
 * resolved services directly, bypassing the MVC filter and its transaction. xUnit makes a new
 * instance per test, so each test gets its own seeded database and host.
 */
using Microsoft.AspNetCore.Builder;
using Zalvotia.Ics.HighFormwork.Clients;
using Zalvotia.Ics.HighFormwork.Records;
using Zalvotia.Ics.MessageNumber.Toolbars;
using Xunit;

namespace Zalvotia.Ics.HighFormwork;

public class HighFormworkTests
{
    private static readonly DateTime Start = new(2026, 1, 1, 10, 0, 0);
    private readonly IServiceProvider _services;
    private readonly Guid _clientId = Guid.NewGuid();

    public HighFormworkTests()
    {
        var builder = WebApplication.CreateBuilder();
        builder.Configuration["ConnectionStrings:Default"] = $"Data Source={Guid.NewGuid()}.db";
        builder.Services.AddApplication<HighFormworkHttpApiHostModule>();
        // One scope serves the whole test, so every Get shares the same scoped DbContext.
        _services = builder.Build().Services.CreateScope().ServiceProvider;
        var dbContext = Get<HighFormworkDbContext>();
        dbContext.Database.EnsureCreated();
        // D2's node has an empty client id, so _clientId owns only D1; D3 has no node.
        dbContext.AddRange(new HighFormworkClientNode { ClientId = _clientId, DeviceNo = "D1" }, new HighFormworkClientNode { DeviceNo = "D2" });
        // Each tuple is device, minutes after Start, Weight and AlarmWei.
        foreach (var (deviceNo, minutes, weight, alarm) in new[] { ("D1", 12, 3, 0), ("D1", 5, 5, 1), ("D1", 10, -7, 0), ("D1", 25, 2, 1), ("D2", 6, 9, 1), ("D3", 7, 1, 1) })
            dbContext.Add(new HighFormworkRecord { DeviceNo = deviceNo, RecordTime = Start.AddMinutes(minutes), Weight = weight, AlarmWei = alarm });
        dbContext.SaveChanges();
    }

    private T Get<T>() => _services.GetRequiredService<T>();

    private HighFormworkRecordAppService Records => Get<HighFormworkRecordAppService>();

    [Fact]
    public async Task Clients_are_created_updated_read_paged_and_deleted()
    {
        var service = Get<HighFormworkClientAppService>();
        var client = await service.CreateAsync(new("A"));
        await service.CreateAsync(new("B"));
        await service.UpdateAsync(client.Id, new("C"));

        // Name desc puts C first; MaxResultCount 1 keeps only C while TotalCount counts both rows.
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
        // The constructor's D1 node belongs to _clientId, so only the node just created is listed.
        Assert.Equal("D1", Assert.Single((await service.GetAllListAsync(client.Id)).Items).DeviceNo);
    }

    [Fact]
    public async Task Record_list_filters_by_client_alarm_and_time_range() =>
        Assert.Equal(5, Assert.Single((await Records.GetListAsync(new(_clientId, true, Start, Start.AddMinutes(20)))).Items).Weight);

    [Fact]
    public async Task Current_list_is_blank_until_the_cache_holds_a_record()
    {
        // D1 has nothing cached, so its one item comes back with weight 0 despite its stored rows.
        Assert.Equal(0, Assert.Single((await Records.GetCurrentListAsync(_clientId)).Items).Weight);
        await Get<IHighFormworkRecordRepository>().SetCacheAsync("D1", new() { Weight = 4 });
        Assert.Equal(4, Assert.Single((await Records.GetCurrentListAsync(_clientId)).Items).Weight);
    }

    [Fact]
    public async Task All_list_is_oldest_first() =>
        Assert.Equal([5, -7, 3, 2], (await Records.GetAllListAsync(new(_clientId, Start, Start.AddHours(1)))).Items.Select(x => x.Weight));

    [Fact]
    public async Task Report_keeps_the_largest_magnitude_of_each_ten_minutes() =>
        Assert.Equal([5, -7, 2], (await Records.GetReportListAsync(new(_clientId, Start, Start.AddMinutes(30)))).Items.Select(x => x.Weight));

    [Fact]
    public async Task Record_lists_need_the_record_permission()
    {
        // The checker matches Permissions child values, so this blanks the entry at key 4 for this
        // host only.
        Get<IConfiguration>()["Permissions:4"] = "";
        foreach (var list in new Func<Task>[] { () => Records.GetAllListAsync(new(_clientId, Start, Start)), () => Records.GetReportListAsync(new(_clientId, Start, Start)), () => Records.GetCurrentListAsync(_clientId) })
            await Assert.ThrowsAsync<Volo.Abp.Authorization.AbpAuthorizationException>(list);
    }

    [Fact]
    public async Task Close_stores_the_closing_fields()
    {
        var id = Get<HighFormworkDbContext>().HighFormworkRecords.First().Id;
        await Records.CloaseAsync(id, new(true, Start, null, "Li", "Wind", "Braced", "Safe"));
        // Clearing the tracker makes GetAsync reload from SQLite instead of returning the instance
        // CloaseAsync changed.
        Get<HighFormworkDbContext>().ChangeTracker.Clear();
        var record = await Records.GetAsync(id);
        Assert.Equal((true, "Li", "Safe"), (record.IsClosed, record.CloserName, record.ProcessingResults));
    }

    [Fact]
    public async Task Toolbar_counts_the_alarm_records_of_devices_with_a_node()
    {
        var info = Assert.Single((await Get<MessageNumberAppService>().GetListAsync()).Items);
        // AlarmWei is set on four rows, but D3 has no node, leaving two from D1 and one from D2.
        Assert.Equal(("HighFormwork", "High formwork", 3), (info.Key, info.Name, info.Count));
    }
}
