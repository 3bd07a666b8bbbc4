using System.Configuration;
using System.Reflection;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    sealed class ModuleInitializerAttribute : Attribute { }
}

namespace Tests
{
    static class TestConfig
    {
        // Under Mono, the first touch of System.Web's runtime swaps the configuration system for the
        // web one, which outside a hosted site no longer reads Tests.dll.config. The test domain keeps
        // its own: the swap is made here once, before any test, and undone.
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void KeepOwnConfig()
        {
            FieldInfo system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            object own = system.GetValue(null);
            System.Web.Caching.Cache cache = System.Web.HttpRuntime.Cache;
            system.SetValue(null, own);
        }
    }
}
