/*
 * An empty module type plus three application-service marker interfaces with no members.
 */
namespace Zalvotia.Ics.HighFormwork;

public class HighFormworkApplicationContractsModule : AbpModule;

public interface IHighFormworkRecordAppService : IApplicationService;

public interface IHighFormworkClientAppService : IApplicationService;

public interface IHighFormworkClientNodeAppService : IApplicationService;
