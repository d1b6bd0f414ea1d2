// ABP stand-in: dependency injection marker.
namespace Volo.Abp.DependencyInjection;

public interface ITransientDependency;
