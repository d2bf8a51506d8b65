// Stands in for OWIN (Owin.IAppBuilder, Microsoft.Owin.OwinStartupAttribute) and SignalR's
// MapSignalR extension: only what the portal's Startup names. The portal has no hubs, so mapping
// SignalR records the route and nothing answers on it.
using System;
using System.Collections.Generic;

namespace Owin
{
    /// <summary>The application builder handed to a Startup's Configuration.</summary>
    public interface IAppBuilder
    {
        IDictionary<string, object> Properties { get; }
    }

    public static class OwinExtensions
    {
        /// <summary>Maps SignalR's hubs under /signalr (no hub exists to answer there).</summary>
        public static IAppBuilder MapSignalR(this IAppBuilder app)
        {
            app.Properties["signalr.path"] = "/signalr";
            return app;
        }
    }
}

namespace Microsoft.Owin
{
    /// <summary>Names the class whose Configuration method starts the OWIN pipeline.</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class OwinStartupAttribute : Attribute
    {
        public OwinStartupAttribute(Type startupType) { StartupType = startupType; }
        public Type StartupType { get; }
    }
}
