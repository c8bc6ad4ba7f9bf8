// ABP stand-in: application DTOs.
namespace Volo.Abp.Application.Dtos;

public class EntityDto<TKey>
{
    public TKey Id { get; set; } = default!;
}

public class PagedAndSortedResultRequestDto
{
    public int SkipCount { get; set; }
    /// <summary>
    /// Unchecked; ABP's validation rejects more than 1000.
    /// </summary>
    public int MaxResultCount { get; set; } = 10;
    public string? Sorting { get; set; }
}

public class PagedResultDto<T>(long totalCount, IReadOnlyList<T> items)
{
    public long TotalCount { get; } = totalCount;
    public IReadOnlyList<T> Items { get; } = items;
}
