// ABP stand-in: entities; a multi-tenant one takes the current tenant when it is made.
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
    : AbpException($"{entityType.Name} {id} was not found.");
