namespace Zalvotia.Ics.HighFormwork.Records;

public interface IHighFormworkRecordAppService : IApplicationService;
