/*
 * Empty module type that other modules list as a dependency.
 */
namespace Zalvotia.Ics.HighFormwork;

public class HighFormworkDomainModule : AbpModule;
