/*
 * Adds a Caller property to each log event. It walks up the stack from frame 3. Frames from
 * Serilog, from Microsoft.Extensions.Logging and from Serilog's own assembly are skipped. The
 * first remaining frame is written as namespace initials, type name and method name. For async
 * methods, the frame found is MoveNext on a nested type. In that case the outer type and the
 * method name taken from between the nested type's angle brackets are used instead.
 */
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Serilog;
using Serilog.Core;
using Serilog.Events;

namespace DalviRo.Logging
{
    class CallerEnricher : ILogEventEnricher
    {
        /// <summary>
        /// Matching is limited to one second per call.
        /// </summary>
        private static readonly Regex AsyncMethodCallRegex = new Regex(@"\<([^\>]+)\>", RegexOptions.None, TimeSpan.FromSeconds(1)); // match everything between <>

        public void Enrich(LogEvent logEvent, ILogEventPropertyFactory propertyFactory)
        {
            for (var i = 3; ; i++)
            {
                var frame = new StackFrame(i);
                // Running out of frames before a program frame is found leaves the fixed "<unknown
                // method>" text.
                if (!frame.HasMethod())
                {
                    logEvent.AddPropertyIfAbsent(new LogEventProperty("Caller", new ScalarValue("<unknown method>")));
                    return;
                }

                var method = frame.GetMethod();
                // frames of the logging adapters between the program's ILogger and Serilog are not the caller
                if (method?.DeclaringType?.Namespace is { } frameNamespace && (frameNamespace.StartsWith("Serilog") || frameNamespace.StartsWith("Microsoft.Extensions.Logging")))
                    continue;
                if (method?.DeclaringType?.Assembly != typeof(Log).Assembly)
                {
                    // Each namespace segment is cut to its first letter, so DalviRo.Controllers
                    // becomes "D.C".
                    var namespaceInitials = string.Join('.', method?.DeclaringType?.Namespace?.Split('.').Select(p => p.First()) ?? new List<char>());
                    var typeName = method?.DeclaringType?.Name ?? string.Empty;
                    var methodName = method?.Name ?? string.Empty;

                    if (methodName.Contains("MoveNext"))
                    {
                        typeName = method?.DeclaringType?.DeclaringType?.Name ?? string.Empty; // Class that includes the async method.
                        // A nested type named like "<GetEndpointAccessRequests>d__2" gives
                        // GetEndpointAccessRequests. With no match, the name stays MoveNext.
                        methodName = AsyncMethodCallRegex.Matches(method?.DeclaringType?.Name ?? string.Empty).FirstOrDefault()?.Groups.Values.Skip(1).FirstOrDefault()?.Value ?? methodName; // Async method name
                    }

                    var caller = $"{namespaceInitials}.{typeName}.{methodName}";
                    logEvent.AddPropertyIfAbsent(new LogEventProperty("Caller", new ScalarValue(caller)));
                    return;
                }
            }
        }
    }
}
