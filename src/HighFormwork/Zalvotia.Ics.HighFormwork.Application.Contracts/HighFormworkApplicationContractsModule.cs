namespace Zalvotia.Ics.HighFormwork;

public class HighFormworkApplicationContractsModule : AbpModule;
