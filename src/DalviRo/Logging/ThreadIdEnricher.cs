/*
 * Adds the current managed thread id as ThreadId. A ThreadId the event already has is kept.
 */
using System.Threading;
using Serilog.Core;
using Serilog.Events;

namespace DalviRo.Logging
{
    class ThreadIdEnricher : ILogEventEnricher
    {
        public void Enrich(LogEvent logEvent, ILogEventPropertyFactory propertyFactory) =>
            logEvent.AddPropertyIfAbsent(propertyFactory.CreateProperty("ThreadId", Thread.CurrentThread.ManagedThreadId));
    }
}
