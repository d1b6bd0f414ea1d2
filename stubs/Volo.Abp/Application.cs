// Stand-in for ABP's application module.
namespace Volo.Abp.Application;

public class AbpDddApplicationModule : AbpModule;
