// Stand-in for ABP's unit of work attribute: a marker only, as each repository call saves at once.
namespace Volo.Abp.Uow;

public class UnitOfWorkAttribute : Attribute;
