/*
 * Sets the assembly's localization root namespace and declares an empty resource marker.
 */
using Microsoft.Extensions.Localization;

[assembly: RootNamespace("Zalvotia.Ics.HighFormwork")]

namespace Zalvotia.Ics.HighFormwork.Localization;

public class HighFormworkResource;
