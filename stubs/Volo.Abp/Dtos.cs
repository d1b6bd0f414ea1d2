// ABP stand-in: DTO base classes.
namespace Volo.Abp.Application.Dtos;

public class EntityDto<TKey>
{
    public TKey Id { get; set; }
}

public record ListResultDto<T>(IReadOnlyList<T> Items);

public record PagedResultDto<T>(long TotalCount, IReadOnlyList<T> Items) : ListResultDto<T>(Items);

public record PagedAndSortedResultRequestDto
{
    public int SkipCount { get; set; }
    /// <summary>
    /// No 1000 cap here, unlike ABP.
    /// </summary>
    public int MaxResultCount { get; set; } = 10;
    public string Sorting { get; set; }
}
