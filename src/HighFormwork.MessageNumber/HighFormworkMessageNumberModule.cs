/*
 * Pulls the domain and message-number modules in as module dependencies.
 */
using Zalvotia.Ics.MessageNumber.Toolbars;

namespace Zalvotia.Ics.HighFormwork.MessageNumber;

[DependsOn(typeof(HighFormworkDomainModule), typeof(MessageNumberModule))]
public class HighFormworkMessageNumberModule : AbpModule;
