/*
 * Registers the AutoMapper maps for records and clients: entity to output DTO, create/update DTO
 * to entity, and record entity to its Eto. ClientName on the node DTO is ignored so that
 * validation does not require a source for it.
 */
using AutoMapper;
using Zalvotia.Ics.HighFormwork.Clients;
using Zalvotia.Ics.HighFormwork.Clients.Dtos;
using Zalvotia.Ics.HighFormwork.Records.Dtos;
using Zalvotia.Ics.HighFormwork.Records;

namespace Zalvotia.Ics.HighFormwork;

public class HighFormworkApplicationAutoMapperProfile : Profile
{
    public HighFormworkApplicationAutoMapperProfile()
    {
        //highFormworkRecord
        CreateMap<HighFormworkRecord, HighFormworkRecordDto>();
        // MemberList.Source makes validation check that every member of the DTO has a destination,
        // rather than requiring that every entity member is filled.
        CreateMap<CreateUpdateHighFormworkRecordDto, HighFormworkRecord>(MemberList.Source);
        
        CreateMap<HighFormworkRecord, HighFormworkRecordEto>();
        
        
        //HighFormworkClient
        CreateMap<HighFormworkClient, HighFormworkClientDto>();
        CreateMap<CreateUpdateHighFormworkClientDto, HighFormworkClient>(MemberList.Source);
        //HighFormworkClientNode
        CreateMap<HighFormworkClientNode, HighFormworkClientNodeDto>()
            .ForMember(x => x.ClientName, options => options.Ignore());//查询字段不映射
        CreateMap<CreateUpdateHighFormworkClientNodeDto, HighFormworkClientNode>(MemberList.Source);
        
    }
}
