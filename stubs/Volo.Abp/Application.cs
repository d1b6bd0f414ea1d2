// ABP stand-in: application module.
namespace Volo.Abp.Application;

public class AbpDddApplicationModule : AbpModule;
