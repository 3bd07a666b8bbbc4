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
        // Under Mono, the first touch of System.Web's runtime swaps the configuration system and its
        // factory for the web ones, which outside a hosted site no longer read Tests.dll.config. The
        // test domain keeps its own: the swap is made here once, before any test, and undone.
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void KeepOwnConfig()
        {
            FieldInfo system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            FieldInfo factory = typeof(ConfigurationManager).GetField("configFactory", BindingFlags.NonPublic | BindingFlags.Static);
            object ownSystem = system.GetValue(null), ownFactory = factory.GetValue(null);
            System.Web.Caching.Cache cache = System.Web.HttpRuntime.Cache;
            System.Collections.Specialized.NameValueCollection web = System.Web.Configuration.WebConfigurationManager.AppSettings;
            system.SetValue(null, ownSystem);
            factory.SetValue(null, ownFactory);
        }
    }
}
