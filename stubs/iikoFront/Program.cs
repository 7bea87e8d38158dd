// Stands in for the iikoFront host: it loads the plug-in, keeps it until standard input ends, then unloads it.
using System;
using Resto.Front.Api;

PluginContext.Log = new ConsoleLog();
PluginContext.Operations = new Operations
{
    Terminal = args.Length > 0 ? new Terminal { Name = args[0] } : null,
    TerminalsGroup = args.Length > 1 ? new TerminalsGroup { Name = args[1] } : null,
    Restaurant = args.Length > 2 ? new Restaurant { Name = args[2] } : null
};
var plugin = new Plugin.EntryPoint();
Console.ReadLine();
plugin.Dispose();

class ConsoleLog : ILog
{
    public void Info(string message) => Console.WriteLine("INFO " + message);
    public void Warn(string message) => Console.WriteLine("WARN " + message);
    public void Error(string message) => Console.WriteLine("ERROR " + message);
    public void Error(string message, Exception exception) => Console.WriteLine("ERROR " + message + Environment.NewLine + exception);
}
