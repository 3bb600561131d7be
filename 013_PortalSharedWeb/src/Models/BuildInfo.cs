/*
 * Collects an assembly's host, file version and last-write time, plus the database server, name
 * and user parsed from a connection string. ToString renders these as an HTML fragment, one "<br
 * />"-ended line per non-empty field. BuildInfoMiddleware creates one per request, and
 * PortalSettingsMiddleware then calls LoadDatabaseInfo on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Portal.Shared.Web.Models
{
    public class BuildInfo
    {
        public string ApplicationHost { get; set; }
        public string ApplicationUser { get; set; }
        public DateTime ApplicationUpdated { get; set; }
        public string ApplicationVersion { get; set; }

        public string DatabaseName { get; set; }
        public string DatabaseServer { get; set; }
        public string DatabaseUser { get; set; }

        public Dictionary<string, string> Data { get; set; }

        public BuildInfo()
        {
            Data = new Dictionary<string, string>();
        }

        public BuildInfo(Assembly assembly) : this()
        {
            LoadApplicationInfo(assembly);
        }

        /// <summary>
        /// This constructor does not chain to the parameterless one, so Data is exactly what is
        /// passed, and ToString needs it to be non-null.
        /// </summary>
        public BuildInfo(Assembly assembly, Dictionary<string, string> data)
        {
            LoadApplicationInfo(assembly);
            Data = data;
        }

        private void LoadApplicationInfo(Assembly assembly)
        {
            // Failures are logged and rethrown, so construction fails. One example is an assembly
            // without AssemblyFileVersionAttribute, where GetCustomAttribute returns null and
            // reading .Version throws.
            try
            {
                ApplicationHost = Environment.MachineName.ToLower();
                ApplicationVersion = assembly.GetCustomAttribute<AssemblyFileVersionAttribute>().Version;
                ApplicationUpdated = File.GetLastWriteTime(assembly.Location);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        public override string ToString()
        {
            var buildInfo = "";

            if (!string.IsNullOrEmpty(ApplicationHost))
            {
                buildInfo += "App Host: " + ApplicationHost + "<br />";
            }

            if (!string.IsNullOrEmpty(ApplicationUser))
            {
                buildInfo += "App User: " + ApplicationUser + "<br />";
            }

            // A DateTime's "G" text is never empty, so this line is always written, even for an
            // unset default(DateTime).
            if (!string.IsNullOrEmpty(ApplicationUpdated.ToString("G")))
            {
                buildInfo += "App Updated: " + ApplicationUpdated + "<br />";
            }

            if (!string.IsNullOrEmpty(ApplicationVersion))
            {
                buildInfo += "App Version: " + ApplicationVersion + "<br />";
            }

            if (!string.IsNullOrEmpty(DatabaseName))
            {
                buildInfo += "DB Name: " + DatabaseName + "<br />";
            }

            if (!string.IsNullOrEmpty(DatabaseServer))
            {
                buildInfo += "DB Server: " + DatabaseServer + "<br />";
            }

            if (!string.IsNullOrEmpty(DatabaseUser))
            {
                buildInfo += "DB User: " + DatabaseUser + "<br />";
            }

            if (Data.Any())
            {
                // Each Data pair is appended in enumeration order after the fixed fields; for
                // example, {"Env":"test"} adds "Env: test<br />".
                buildInfo = Data.Aggregate(buildInfo, (current, d) => current + (d.Key + ": " + d.Value + "<br />"));
            }

            return buildInfo;
        }

        public void LoadDatabaseInfo(string connectionString)
        {
            try
            {
                // The whole string is lowercased first, so keys match case-insensitively and all
                // values come out lowercase. For example, "Server=tcp:Db1,1433;Initial
                // Catalog=Sales;User ID=app" yields the server "db1", the name "sales" and the
                // user "app".
                var bits = connectionString.ToLower().Split(';');

                foreach (var bit in bits)
                {
                    // Both "data source=" and "server=" set DatabaseServer, so whichever appears
                    // later wins; only the "server=" form strips "tcp:" and ",1433".
                    if (bit.IndexOf("data source=", StringComparison.Ordinal) >= 0)
                    {
                        DatabaseServer = bit.Replace("data source=", "");
                    }

                    if (bit.IndexOf("server=", StringComparison.Ordinal) >= 0)
                    {
                        DatabaseServer = bit.Replace("server=", "").Replace("tcp:", "").Replace(",1433", "");
                    }

                    if (bit.IndexOf("initial catalog=", StringComparison.Ordinal) >= 0)
                    {
                        DatabaseName = bit.Replace("initial catalog=", "");
                    }

                    if (bit.IndexOf("user id=", StringComparison.Ordinal) >= 0)
                    {
                        DatabaseUser = bit.Replace("user id=", "");
                    }
                }
            }
            catch (Exception e)
            {
                // Any error, including one from a null connection string, is only logged, and
                // fields already set stay as they are.
                Console.WriteLine(e);
            }
        }
    }
}
