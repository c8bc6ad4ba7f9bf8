// Stand-in for ABP's DDD entities (Volo.Abp.Ddd.Domain is not served here).
using Volo.Abp.MultiTenancy;

namespace Volo.Abp.Domain.Entities;

public abstract class Entity<TKey>
{
    public TKey Id { get; protected set; } = default!;

    protected Entity()
    {
        if (this is IMultiTenant multiTenant) multiTenant.TenantId = CurrentTenant.Current.Value;
    }
}

public abstract class AggregateRoot<TKey> : Entity<TKey>;

public class EntityNotFoundException(Type entityType, object? id)
    : AbpException($"There is no such an entity. Entity type: {entityType.FullName}, id: {id}");
