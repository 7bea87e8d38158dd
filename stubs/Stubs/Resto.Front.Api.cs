// Stand-in for Resto.Front.Api, iikoFront's plug-in API, which only the iikoFront host supplies.
using System;

namespace Resto.Front.Api
{
    public interface IFrontPlugin : IDisposable
    {
    }

    public interface ILog
    {
        void Info(string message);
        void Warn(string message);
        void Error(string message);
        void Error(string message, Exception exception);
    }

    public class Terminal
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }

    public class TerminalsGroup
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }

    public class Restaurant
    {
        public string Name { get; set; }
        public string DepartmentCode { get; set; }
        public string CompanyName { get; set; }
        public Guid DepartmentId { get; set; }
    }

    public class Operations
    {
        public Terminal Terminal { get; set; }
        public TerminalsGroup TerminalsGroup { get; set; }
        public Restaurant Restaurant { get; set; }

        public Terminal GetHostTerminal() => Terminal;
        public TerminalsGroup GetHostTerminalsGroup() => TerminalsGroup;
        public Restaurant GetHostRestaurant() => Restaurant;
    }

    public static class PluginContext
    {
        public static ILog Log { get; set; }
        public static Operations Operations { get; set; }
    }
}

namespace Resto.Front.Api.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class PluginLicenseModuleIdAttribute : Attribute
    {
        public PluginLicenseModuleIdAttribute(int moduleId)
        {
        }
    }
}
