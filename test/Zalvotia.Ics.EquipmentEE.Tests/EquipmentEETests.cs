/*
 * End-to-end tests through HTTP against the shared fixture. All tests share one database, so each
 * uses its own device codes, group names and item ids. Counts include only what a test's filters
 * reach.
 */
using Volo.Abp.MultiTenancy;
using Zalvotia.Ics.EquipmentEE.Clients;

namespace Zalvotia.Ics.EquipmentEE.Tests;

public class EquipmentEETests(EquipmentEEFixture f) : IClassFixture<EquipmentEEFixture>
{
    private async Task<string> Count(string url) => $"{(await f.Get(url))["totalCount"]}";

    [Fact]
    public async Task Devices_are_created_updated_filtered_and_deleted()
    {
        var id = await f.Device("Bay1");
        await f.Device("Bay2", 2);
        await f.Send(HttpMethod.Put, $"equipment-ee-client/{id}", new { name = "Gate", code = "Bay1", direction = 1 });
        // Code=Bay reaching Bay1 shows partial matching. Direction=1 leaves out Bay2, so exactly
        // one item remains, named Gate after the PUT.
        Assert.Equal("Gate", $"{(await f.Get("equipment-ee-client?Code=Bay&Direction=1"))["items"]!.AsArray().Single()!["name"]}");
        await f.Send(HttpMethod.Delete, $"equipment-ee-client/{id}");
        Assert.Equal("NotFound", (await f.Send(HttpMethod.Get, $"equipment-ee-client/{id}")).Status);
    }

    [Fact]
    public async Task Groups_filter_on_remark_only_when_given()
    {
        await f.Post("equipment-ee-client-group", new { name = "Wing A", remark = "west" });
        await f.Post("equipment-ee-client-group", new { name = "Wing B" });
        Assert.Equal("1", await Count("equipment-ee-client-group?Name=Wing&Remark=west"));
        // FromQuery drops the empty Remark, so both groups named Wing count.
        Assert.Equal("2", await Count("equipment-ee-client-group?Name=Wing&Remark="));
    }

    [Fact]
    public async Task Changes_and_queries_need_a_granted_role()
    {
        // With no token, the failed permission check gives 401. A signed-in guest whose role is
        // not granted gets 403 instead.
        Assert.Equal("Unauthorized", (await f.Send(HttpMethod.Post, "equipment-ee-client-group", new { }, null)).Status);
        Assert.Equal("Forbidden", (await f.Send(HttpMethod.Get, "equipment-ee-record", null, "guest")).Status);
    }

    [Fact]
    public async Task Device_is_found_by_number()
    {
        await f.Device("Lab");
        Assert.Equal("Lab", $"{(await f.Get("equipment-ee-app-info/client?deviceNo=Lab"))["code"]}");
    }

    [Fact]
    public async Task Scans_keep_one_info_and_a_record_each_in_the_device_tenant()
    {
        var tenant = Guid.NewGuid();
        // The device is made inside the tenant change because the Entity constructor takes its
        // TenantId from the current tenant when new() runs.
        using (var scope = f.Factory.Services.CreateScope())
        using (scope.ServiceProvider.GetRequiredService<ICurrentTenant>().Change(tenant))
            await scope.ServiceProvider.GetRequiredService<IEquipmentEEClientRepository>().InsertAsync(new() { Name = "Hub", Code = "Hub", Direction = Enums.EquipmentEEDirection.Out });
        var first = await f.Scan("Hub", "id=E1&devicename=Crane");
        var second = await f.Scan("Hub", "id=E1&devicename=Crane");
        // The second scan reuses the first info. It takes its name from devicename, direction 2
        // (Out) from the device, and the device's tenant, though the request set none.
        Assert.Equal($"{first["infoId"]} Crane 2 {tenant}", $"{second["infoId"]} {second["name"]} {second["direction"]} {second["tenantId"]}");
        Assert.Equal("2", await Count($"equipment-ee-record?InfoId={first["infoId"]}"));
    }

    [Fact]
    public async Task Infos_are_read_and_filtered()
    {
        await f.Device("Rig");
        await f.Scan("Rig", "id=Tool-a&device_type=lift");
        await f.Scan("Rig", "id=Tool-b&device_type=cart");
        // Both scans use one device, so only the info filters separate them: SrcId=Tool reaches
        // both ids, and Type=lift keeps one.
        Assert.Equal("1", await Count("equipment-ee-info?SrcId=Tool&Type=lift"));
    }

    [Fact]
    public async Task Records_filter_by_group_direction_and_time()
    {
        var group = $"{(await f.Post("equipment-ee-client-group", new { name = "Dock" }))["id"]}";
        await f.Device("Entry", 1, group);
        await f.Device("Exit", 2, group);
        await f.Device("Other", 2);
        foreach (var device in new[] { "Entry", "Exit", "Other" }) await f.Scan(device, "id=Box");
        Assert.Equal("1", await Count($"equipment-ee-record?ClientGroupId={group}&Direction=2"));
        // RecordTimeEnd at today's midnight lies before every record just made, so none remain.
        Assert.Equal("0", await Count($"equipment-ee-record?ClientGroupId={group}&RecordTimeEnd={DateTime.Today:s}"));
    }

    [Fact]
    public async Task Today_count_skips_a_first_out_and_a_repeated_in()
    {
        var group = $"{(await f.Post("equipment-ee-client-group", new { name = "Yard" }))["id"]}";
        await f.Device("In", 1, group);
        await f.Device("Out", 2, group);
        // The first Out comes with the item not yet in and is skipped, and the first In counts.
        // The second In repeats and is skipped, and the last Out counts, leaving Current at 0.
        foreach (var device in new[] { "Out", "In", "In", "Out" }) await f.Scan(device, "id=Van");
        Assert.Equal("""{"in":1,"out":1,"current":0}""", (await f.Get($"equipment-ee-record/today-count?groupId={group}")).ToJsonString());
    }

    [Fact]
    public async Task Unknown_devices_and_unreadable_pages_give_friendly_errors()
    {
        await f.Device("Gate");
        // An unknown device number gives 403, the status the host gives friendly errors; the next
        // scan's message names that number.
        Assert.Equal("Forbidden", (await f.Send(HttpMethod.Get, "equipment-ee-app-info/client?deviceNo=none")).Status);
        Assert.Equal("设备号【none】未注册", $"{(await f.Scan("none", "id=x"))["error"]!["message"]}");
        Assert.StartsWith("二维码信息获取失败：http://127.0.0.1", $"{(await f.Scan("Gate", "devicename=x"))["error"]!["message"]}");
        // Here the object is followed by " , pageLevel;" instead of the tail the fixture writes,
        // and the scan fails.
        Assert.StartsWith("二维码信息获取失败", $"{(await f.Scan("Gate", "page=pageParameters</script><script>pageParameters = {} , pageLevel;"))["error"]!["message"]}");
        // The fixture's exact tail, after a JSON object with no var and no id, is accepted and
        // supplies the name.
        Assert.Equal("Lift", $"{(await f.Scan("Gate", "page=pageParameters = {\"devicename\":\"Lift\"},pageLevel, pageed,isWeighting,mtValidate;"))["name"]}");
    }
}
