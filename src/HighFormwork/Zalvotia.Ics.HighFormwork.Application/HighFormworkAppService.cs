/*
 * Base for this module's application services; it points localized text at HighFormworkResource
 * and object mapping at this module's AutoMapper context.
 */
using Zalvotia.Ics.HighFormwork.Localization;
using Volo.Abp.Application.Services;

namespace Zalvotia.Ics.HighFormwork;

/* Inherit your application services from this class.
 */
public abstract class HighFormworkAppService : ApplicationService
{
    protected HighFormworkAppService()
    {
        LocalizationResource = typeof(HighFormworkResource);
        ObjectMapperContext = typeof(HighFormworkApplicationModule);
    }
}
