using System.Configuration;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Web.Configuration;

namespace System.Runtime.CompilerServices
{
    /// <summary>The compiler's module-initializer marker, which .NET Framework 4.8 lacks.</summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace MapSend.Tests
{
    /// <summary>
    /// The test runner loads this assembly into an application domain of its own, with
    /// MapSend.Tests.dll.config as its configuration but no entry assembly. Under Mono the first web
    /// service client (the imagery and update services) hands the process's configuration over to
    /// System.Web, which then finds no configuration file for such a domain, so the Live service's
    /// client endpoint is no longer found. The program itself (an exe) isn't affected. Here the
    /// hand-over is made once, first, and the application's configuration put back.
    /// </summary>
    internal static class TestDomainConfiguration
    {
        [ModuleInitializer]
        internal static void KeepApplicationConfiguration()
        {
            // The tests' stand-in servers start and stop on the same ports: no connection is kept
            // for a later request (it went into a connection whose server was gone, and hung).
            System.Net.ServicePointManager.MaxServicePointIdleTime = 0;
            BindingFlags privateStatic = BindingFlags.NonPublic | BindingFlags.Static;
            // With 0, Mono's connection scheduler loops without yielding while a connection is
            // open, and the test domain never unloads: at unload each waits a millisecond.
            System.AppDomain.CurrentDomain.DomainUnload += delegate
            {
                object servicePoints = typeof(System.Net.ServicePointManager).GetField("servicePoints", privateStatic).GetValue(null);
                foreach (object entry in (System.Collections.IEnumerable)servicePoints)
                    ((System.Net.ServicePoint)entry.GetType().GetProperty("Value").GetValue(entry)).MaxIdleTime = 1;
            };
            object applicationConfiguration = typeof(ConfigurationManager).GetField("configSystem", privateStatic).GetValue(null);
            MethodInfo handOver = typeof(WebConfigurationManager).GetMethod("Init", privateStatic);
            if (handOver == null)
            {
                return;
            }
            handOver.Invoke(null, null);
            typeof(ConfigurationManager).GetMethod("ChangeConfigurationSystem", privateStatic).Invoke(null, new[] { applicationConfiguration });
        }
    }
}
