// The stand-in of the users gateway server (the real one is not in this code base): reads what
// the app's RestSharp requests carry, the JSON body through Json.NET.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace Gateway
{
    /// <summary>
    /// Query values (names match case-insensitively) and the Json.NET body of a request.
    /// </summary>
    public static class Wire
    {
        public static string Text(this HttpRequest request, string name)
        {
            return request.Query[name].FirstOrDefault();
        }

        /// <summary>
        /// Every value of a repeated query name.
        /// </summary>
        public static string[] Texts(this HttpRequest request, string name)
        {
            return request.Query[name].ToArray();
        }

        public static int Int(this HttpRequest request, string name, int fallback = 0)
        {
            return int.TryParse(request.Text(name), out var value) ? value : fallback;
        }

        public static bool Bool(this HttpRequest request, string name)
        {
            return bool.TryParse(request.Text(name), out var value) && value;
        }

        public static Guid? Guid(this HttpRequest request, string name)
        {
            return System.Guid.TryParse(request.Text(name), out var value) ? value : (Guid?)null;
        }

        /// <summary>
        /// The raw body text.
        /// </summary>
        public static async Task<string> Body(this HttpRequest request)
        {
            using (var reader = new StreamReader(request.Body))
            {
                return await reader.ReadToEndAsync();
            }
        }

        /// <summary>
        /// The body as T (default when empty).
        /// </summary>
        public static async Task<T> Body<T>(this HttpRequest request)
        {
            return JsonConvert.DeserializeObject<T>(await request.Body());
        }
    }
}
