/*
 * Shared test fixture. It starts the host in memory on a temporary SQLite file, and a second web
 * app on a free loopback port that serves fake QR pages. Its helpers call the API with a bearer
 * token signed by the host's key. As a class fixture, one instance and one database serve every
 * test in the class.
 */
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;

namespace Zalvotia.Ics.EquipmentEE.Tests;

// The real host on a temporary SQLite file, and the QR pages served on 127.0.0.1.
public class EquipmentEEFixture
{
    private readonly WebApplication _pages = WebApplication.Create();
    public readonly WebApplicationFactory<Program> Factory;

    public EquipmentEEFixture()
    {
        // Set before the factory exists so the host's configuration sees it. The double underscore
        // maps to ConnectionStrings:Default, and the temporary file starts empty, so the schema
        // gets created.
        Environment.SetEnvironmentVariable("ConnectionStrings__Default", $"Data Source={Path.GetTempFileName()}");
        Factory = new WebApplicationFactory<Program>();
        // Port 0 lets the system choose a free port; once started, Urls holds the bound address
        // that Scan builds page URLs from.
        _pages.Urls.Add("http://127.0.0.1:0");
        // With no id key, the page is the raw page value inside a script tag. With one, every
        // query pair is serialized into pageParameters, so id=E1&devicename=Crane gives
        // {"id":"E1","devicename":"Crane"}.
        _pages.MapGet("/", (HttpRequest r) => Results.Content(!r.Query.ContainsKey("id") ? $"<script>{r.Query["page"]}</script>" :
            $"<script>var pageParameters = {JsonSerializer.Serialize(r.Query.ToDictionary(q => q.Key, q => $"{q.Value}"))},pageLevel, pageed,isWeighting,mtValidate;</script>"));
        _pages.StartAsync().Wait();
    }

    /// <summary>
    /// A null role sends no Authorization header. The status comes back as the HttpStatusCode name,
    /// such as "Forbidden", and an empty body comes back as null.
    /// </summary>
    public async Task<(string Status, JsonNode? Body)> Send(HttpMethod method, string url, object? body = null, string? role = "admin")
    {
        var request = new HttpRequestMessage(method, "/api/app/" + url) { Content = body == null ? null : JsonContent.Create(body) };
        var key = Encoding.UTF8.GetBytes(Factory.Services.GetRequiredService<IConfiguration>()["AuthServer:SigningKey"]!);
        if (role != null) request.Headers.Authorization = new("Bearer", new JsonWebTokenHandler().CreateToken(new SecurityTokenDescriptor
            { Claims = new Dictionary<string, object> { ["role"] = role }, SigningCredentials = new(new SymmetricSecurityKey(key), "HS256") }));
        var response = await Factory.CreateClient().SendAsync(request);
        var text = await response.Content.ReadAsStringAsync();
        return ($"{response.StatusCode}", text == "" ? null : JsonNode.Parse(text));
    }

    public async Task<JsonNode> Get(string url) => (await Send(HttpMethod.Get, url)).Body!;

    public async Task<JsonNode> Post(string url, object? body = null) => (await Send(HttpMethod.Post, url, body)).Body!;

    public async Task<string> Device(string code, int direction = 1, string? groupId = null) =>
        $"{(await Post("equipment-ee-client", new { name = code, code, direction, groupId }))["id"]}";

    /// <summary>
    /// The page URL is escaped so its own ? and &amp; stay inside qrurl instead of becoming
    /// parameters of the submit call.
    /// </summary>
    public Task<JsonNode> Scan(string deviceNo, string query) =>
        Post($"equipment-ee-app-info/submit?deviceNo={deviceNo}&qrurl={Uri.EscapeDataString($"{_pages.Urls.First()}/?{query}")}");
}
