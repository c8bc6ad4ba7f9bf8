/*
 * EF Core context exposing the four aggregate sets. With no model configuration, tables and keys
 * follow EF conventions, and the EF module creates them from this model at startup.
 */
using Microsoft.EntityFrameworkCore;
using Zalvotia.Ics.EquipmentEE.Clients;
using Zalvotia.Ics.EquipmentEE.Records;

namespace Zalvotia.Ics.EquipmentEE.EntityFrameworkCore;

public class EquipmentEEDbContext(DbContextOptions<EquipmentEEDbContext> options) : DbContext(options)
{
    public DbSet<EquipmentEEClient> Clients => Set<EquipmentEEClient>();
    public DbSet<EquipmentEEClientGroup> ClientGroups => Set<EquipmentEEClientGroup>();
    public DbSet<EquipmentEEInfo> Infos => Set<EquipmentEEInfo>();
    public DbSet<EquipmentEERecord> Records => Set<EquipmentEERecord>();
}
