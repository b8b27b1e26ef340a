/*
 * Extension methods so the logger setup can call Enrich.WithCaller() and Enrich.WithThreadId().
 */
using Serilog;
using Serilog.Configuration;

namespace DalviRo.Logging
{
    static class LoggerCallerEnrichmentConfiguration
    {
        public static LoggerConfiguration WithCaller(this LoggerEnrichmentConfiguration enrichmentConfiguration)
            => enrichmentConfiguration.With<CallerEnricher>();

        public static LoggerConfiguration WithThreadId(this LoggerEnrichmentConfiguration enrichmentConfiguration)
            => enrichmentConfiguration.With<ThreadIdEnricher>();
    }
}
