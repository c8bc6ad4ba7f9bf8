/*
 * Hosts the equipment API on ABP-style modules. It loads the module graph, validates bearer tokens
 * against a symmetric key from configuration, and initializes the modules, which creates the
 * SQLite schema, before serving. A middleware copies each request's user into
 * Thread.CurrentPrincipal, where the permission checker reads it, and turns three exception types
 * into JSON errors. MapRead and MapCrud generate the routes for each app-service interface, and
 * three endpoints are mapped by hand.
 */
using System.ComponentModel;
using System.Text;
using Microsoft.IdentityModel.Tokens;
using Volo.Abp;
using Volo.Abp.Application.Services;
using Volo.Abp.Authorization;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Modularity;
using Zalvotia.Ics.EquipmentEE;
using Zalvotia.Ics.EquipmentEE.Clients;
using Zalvotia.Ics.EquipmentEE.Clients.Dtos;
using Zalvotia.Ics.EquipmentEE.EntityFrameworkCore;
using Zalvotia.Ics.EquipmentEE.Records;
using Zalvotia.Ics.EquipmentEE.Records.Dtos;

var builder = WebApplication.CreateBuilder(args);
var application = await builder.Services.AddApplicationAsync<EquipmentEEHttpApiHostModule>();
builder.Services.AddAuthentication().AddJwtBearer(options =>
{
    // Keeps claim names as the token has them, so the plain "role" claim stays "role". It then
    // matches RoleClaimType below, and ClaimsPrincipal.IsInRole finds the role the tokens carry.
    options.MapInboundClaims = false;
    options.TokenValidationParameters = new()
    {
        ValidateIssuer = false,
        ValidateAudience = false,
        RoleClaimType = "role",
        IssuerSigningKey = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(builder.Configuration["AuthServer:SigningKey"]!))
    };
});
var app = builder.Build();
await application.InitializeAsync(app.Services);
app.UseAuthentication();
// Runs after UseAuthentication so context.User already holds the token's identity. In the other
// order, every permission check would see an anonymous user.
app.Use(async (context, next) =>
{
    // .NET keeps Thread.CurrentPrincipal per async flow, so the value set here is what
    // PermissionChecker reads later in this request.
    Thread.CurrentPrincipal = context.User;
    try
    {
        await next();
    }
    catch (Exception e) when (e is UserFriendlyException or EntityNotFoundException or AbpAuthorizationException)
    {
        // A missing entity gives 404, and an authorization failure with no signed-in user gives
        // 401. A UserFriendlyException, or an authorization failure of a signed-in user, gives
        // 403. For example, a POST with no token that fails its permission check returns 401.
        context.Response.StatusCode = e is EntityNotFoundException ? 404
            : e is AbpAuthorizationException && context.User.Identity?.IsAuthenticated != true ? 401 : 403;
        await context.Response.WriteAsJsonAsync(new { error = new { message = e.Message } });
    }
});

MapCrud<IEquipmentEEClientAppService, EquipmentEEClientDto, EquipmentEEClientGetListInput, CreateUpdateEquipmentEEClientDto>("equipment-ee-client");
MapCrud<IEquipmentEEClientGroupAppService, EquipmentEEClientGroupDto, EquipmentEEClientGroupGetListInput, CreateUpdateEquipmentEEClientGroupDto>("equipment-ee-client-group");
MapRead<IEquipmentEEInfoAppService, EquipmentEEInfoDto, EquipmentEEInfoGetListInput>("equipment-ee-info");
MapRead<IEquipmentEERecordAppService, EquipmentEERecordDto, EquipmentEERecordGetListInput>("equipment-ee-record");
app.MapGet("/api/app/equipment-ee-record/today-count", (Guid groupId, IEquipmentEERecordAppService s) => s.GetTodayCountAsync(groupId));
app.MapGet("/api/app/equipment-ee-app-info/client", (string deviceNo, IEquipmentEEAppInfoAppService s) => s.GetClientAsync(deviceNo));
app.MapPost("/api/app/equipment-ee-app-info/submit", (string deviceNo, string qrurl, IEquipmentEEAppInfoAppService s) => s.SubmitAsync(deviceNo, qrurl));
app.Run();

void MapRead<TService, TDto, TInput>(string name) where TService : IReadOnlyAppService<TDto, Guid, TInput> where TInput : new()
{
    app.MapGet($"/api/app/{name}/{{id}}", (Guid id, TService s) => s.GetAsync(id));
    app.MapGet($"/api/app/{name}", (HttpRequest request, TService s) => s.GetListAsync(FromQuery<TInput>(request.Query)));
}

void MapCrud<TService, TDto, TInput, TCreateUpdate>(string name)
    where TService : ICrudAppService<TDto, Guid, TInput, TCreateUpdate, TCreateUpdate> where TInput : new()
{
    MapRead<TService, TDto, TInput>(name);
    app.MapPost($"/api/app/{name}", (TCreateUpdate input, TService s) => s.CreateAsync(input));
    app.MapPut($"/api/app/{name}/{{id}}", (Guid id, TCreateUpdate input, TService s) => s.UpdateAsync(id, input));
    app.MapDelete($"/api/app/{name}/{{id}}", (Guid id, TService s) => s.DeleteAsync(id));
}

// An empty query value counts as absent, as model binding leaves it null.
static T FromQuery<T>(IQueryCollection query) where T : new()
{
    var input = new T();
    // Each public property of T, inherited ones included, reads the query key of the same name,
    // matched ignoring case. The type's converter parses the value invariantly: Direction=2
    // becomes EquipmentEEDirection.Out, and SkipCount and MaxResultCount come from the query too.
    foreach (var property in typeof(T).GetProperties().Where(p => !string.IsNullOrEmpty(query[p.Name])))
        property.SetValue(input, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(query[property.Name]!));
    return input;
}

public partial class Program;

[DependsOn(typeof(EquipmentEEApplicationModule), typeof(EquipmentEEEntityFrameworkCoreModule))]
public class EquipmentEEHttpApiHostModule : AbpModule;
