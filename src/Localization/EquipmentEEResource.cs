/*
 * An empty class with no members, usable only as a type marker.
 */
namespace Zalvotia.Ics.EquipmentEE.Localization;

public class EquipmentEEResource;
