/*
 * AutoMapper profile holding every object mapping the application services use between entities
 * and their DTOs. Entities map outward to read DTOs. Create and update DTOs map inward to
 * entities.
 */
using AutoMapper;
using Zalvotia.Ics.EquipmentEE.Clients;
using Zalvotia.Ics.EquipmentEE.Clients.Dtos;
using Zalvotia.Ics.EquipmentEE.Records;
using Zalvotia.Ics.EquipmentEE.Records.Dtos;

namespace Zalvotia.Ics.EquipmentEE;

public class EquipmentEEApplicationAutoMapperProfile : Profile
{
    public EquipmentEEApplicationAutoMapperProfile()
    {
		CreateMap<EquipmentEEClient, EquipmentEEClientDto>();
        // MemberList.Source makes validation require every DTO property to land on an entity
        // member, instead of requiring every entity member to be filled.
        CreateMap<CreateUpdateEquipmentEEClientDto, EquipmentEEClient>(MemberList.Source);

        CreateMap<EquipmentEEInfo, EquipmentEEInfoDto>();
        CreateMap<CreateEquipmentEEInfoDto, EquipmentEEInfo>(MemberList.Source);
        CreateMap<UpdateEquipmentEEInfoDto, EquipmentEEInfo>(MemberList.Source);
        CreateMap<EquipmentEERecord, EquipmentEERecordDto>();
        CreateMap<CreateEquipmentEERecordDto, EquipmentEERecord>(MemberList.Source);
        CreateMap<UpdateEquipmentEERecordDto, EquipmentEERecord>(MemberList.Source);
        // Client groups follow the same pattern as clients, with one shared DTO for both create
        // and update.
        CreateMap<EquipmentEEClientGroup, EquipmentEEClientGroupDto>();
        CreateMap<CreateUpdateEquipmentEEClientGroupDto, EquipmentEEClientGroup>(MemberList.Source);
    }
}
