namespace Zalvotia.Ics.HighFormwork.Clients;

public interface IHighFormworkClientAppService : IApplicationService;

public interface IHighFormworkClientNodeAppService : IApplicationService;
