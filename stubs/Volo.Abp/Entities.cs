// ABP stand-in: entity base class.
using System.Text.Json.Serialization;

namespace Volo.Abp.Domain.Entities;

public abstract class Entity<TKey>
{
    [JsonInclude] public TKey Id { get; protected set; }
}

public class EntityNotFoundException(Type entityType, object id) : Exception($"{entityType.Name} {id}");
