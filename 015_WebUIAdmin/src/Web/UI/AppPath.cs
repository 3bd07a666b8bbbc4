/*
 * Replaces every "{app}/" in a path with the application's real directory.
 */
using System;

namespace Web.UI
{
    public class AppPath
    {
        public static string Path(string Path)
        {
            return Path.Replace("{app}/", Base.Fun.Management.RealDirectory());
        }
    }
}
