// ABP stand-in: multi-tenancy; the current tenant lives in an AsyncLocal.
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.MultiTenancy;

public interface IMultiTenant
{
    Guid? TenantId { get; set; }
}

/// <summary>
/// Only Change; ABP's ICurrentTenant also exposes Id and Name.
/// </summary>
public interface ICurrentTenant
{
    IDisposable Change(Guid? id);
}

public class CurrentTenant : ICurrentTenant, ISingletonDependency
{
    internal static readonly AsyncLocal<Guid?> Current = new();

    public IDisposable Change(Guid? id)
    {
        var parent = Current.Value;
        Current.Value = id;
        return new DisposeAction(() => Current.Value = parent);
    }
}
