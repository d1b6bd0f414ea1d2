// Stand-in for ABP's dependency injection marker.
namespace Volo.Abp.DependencyInjection;

public interface ITransientDependency;
