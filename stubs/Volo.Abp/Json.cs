// ABP stand-in: JSON serializer over System.Text.Json with web defaults.
using System.Text.Json;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Json;

public interface IJsonSerializer
{
    T Deserialize<T>(string jsonString);
}

public class AbpSystemTextJsonSerializer : IJsonSerializer, ITransientDependency
{
    public T Deserialize<T>(string jsonString) => JsonSerializer.Deserialize<T>(jsonString, JsonSerializerOptions.Web)!;
}
