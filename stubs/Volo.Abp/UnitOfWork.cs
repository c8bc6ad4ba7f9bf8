// ABP stand-in: unit of work marker only; each repository call saves at once.
namespace Volo.Abp.Uow;

public class UnitOfWorkAttribute : Attribute;
