namespace Zalvotia.Ics.MessageNumber;

public class MessageNumberModule : AbpModule;
