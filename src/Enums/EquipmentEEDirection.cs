/*
 * Device direction, carried as 1 (In) or 2 (Out) in JSON and query strings.
 */
namespace Zalvotia.Ics.EquipmentEE.Enums;

public enum EquipmentEEDirection
{
    In = 1,
    Out = 2
}
