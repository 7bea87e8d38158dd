/*
 * Exercises the plug-in entry point against the stubbed host API. A fake ILog records each host
 * log line as a level-prefixed string, and the tests assert on those strings. xUnit builds a new
 * class instance for every test, so the constructor gives each test a fresh HostLog in the static
 * PluginContext.Log before anything logs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Plugin.Extensions;
using Resto.Front.Api;
using Sentry;
using Serilog;
using Xunit;

namespace Plugin.Tests
{
    public class EntryPointTests
    {
        private readonly HostLog hostLog = new HostLog();

        public EntryPointTests()
        {
            PluginContext.Log = hostLog;
        }

        [Fact]
        public void StartsAndStops()
        {
            PluginContext.Operations = new Operations();

            var plugin = new EntryPoint();
            var breadcrumbs = new List<Breadcrumb>();
            // Copies the breadcrumbs the scope holds at this moment, so the later check sees only
            // what was recorded while the plug-in was being constructed.
            SentrySdk.ConfigureScope(scope => breadcrumbs.AddRange(scope.Breadcrumbs));

            Assert.Contains("WARN Start project:\"iiko-sailplay\", version:\"10.12.36\", env:\"official\"", hostLog.Lines);
            Assert.NotEqual(SentryId.Empty, SentrySdk.LastEventId);
            Assert.Contains(breadcrumbs, item => item.Message.StartsWith("Run project"));
            plugin.Dispose();
            Assert.Equal("INFO Plugin stopped.", hostLog.Lines.Last());
        }

        [Fact]
        public void WritesStartFailureToIikoLog()
        {
            // With no operations the start path fails. The test expects that failure to reach the
            // host log as an ERROR line naming NullReferenceException, instead of escaping the
            // constructor or Dispose.
            PluginContext.Operations = null;

            new EntryPoint().Dispose();

            Assert.Contains(hostLog.Lines, line => line.StartsWith("ERROR ") && line.EndsWith(" NullReferenceException"));
        }

        [Fact]
        public void IikoSinkWritesByLevel()
        {
            var logger = new LoggerConfiguration().WriteTo.IikoSink().CreateLogger();

            logger.Information("info");
            logger.Warning("warn");
            logger.Error("error");
            logger.Error(new InvalidOperationException(), "failed");

            // Assert.Equal compares the whole list in order, so any extra line would fail the
            // test. The overload that takes an exception appends that exception's type name.
            Assert.Equal(new[] { "INFO info", "WARN warn", "ERROR error", "ERROR failed InvalidOperationException" }, hostLog.Lines);
        }

        private class HostLog : ILog
        {
            public readonly List<string> Lines = new List<string>();

            public void Info(string message) => Lines.Add("INFO " + message);
            public void Warn(string message) => Lines.Add("WARN " + message);
            public void Error(string message) => Lines.Add("ERROR " + message);
            public void Error(string message, Exception exception) => Lines.Add("ERROR " + message + " " + exception.GetType().Name);
        }
    }
}
