// Replacement for the Parse .NET SDK (not served here): the members the app calls, speaking Parse's
// REST API over HttpClient to Configuration.Server, or to PARSE_SERVER_URL where that is set.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Parse
{
    public static class ParseClient
    {
        static HttpClient client;

        public struct Configuration
        {
            public string ApplicationId { get; set; }
            public string WindowsKey { get; set; }
            public string Server { get; set; }
        }

        public static void Initialize(Configuration configuration)
        {
            var server = Environment.GetEnvironmentVariable("PARSE_SERVER_URL") ?? configuration.Server;
            client = new HttpClient { BaseAddress = new Uri(server.TrimEnd('/') + "/") };
            client.DefaultRequestHeaders.Add("X-Parse-Application-Id", configuration.ApplicationId);
            client.DefaultRequestHeaders.Add("X-Parse-Windows-Key", configuration.WindowsKey);
        }

        internal static async Task<JObject> RequestAsync(HttpMethod method, string path, JObject body = null)
        {
            var request = new HttpRequestMessage(method, path);
            if (body != null)
                request.Content = new StringContent(body.ToString(Formatting.None), Encoding.UTF8, "application/json");
            var response = await client.SendAsync(request).ConfigureAwait(false);
            var answer = JObject.Parse(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
            if (!response.IsSuccessStatusCode)
                throw new InvalidOperationException("Parse error " + answer["code"] + ": " + answer["error"]);
            return answer;
        }
    }

    public class ParseObject
    {
        static readonly string[] ServerFields = { "objectId", "createdAt", "updatedAt" };
        readonly string className;
        readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        public ParseObject(string className)
        {
            this.className = className;
        }

        internal ParseObject(string className, JObject json) : this(className)
        {
            ObjectId = (string)json["objectId"];
            foreach (var field in json.Properties().Where(p => !ServerFields.Contains(p.Name)))
                fields[field.Name] = field.Value is JValue value ? value.Value : field.Value;
        }

        public string ObjectId { get; set; }

        public object this[string key]
        {
            get { return fields[key]; }
            set { fields[key] = value; }
        }

        public bool ContainsKey(string key) => fields.ContainsKey(key);

        public static ParseQuery<ParseObject> GetQuery(string className) => new ParseQuery<ParseObject>(className, new JObject(), 0);

        public async Task SaveAsync()
        {
            var body = JObject.FromObject(fields);
            if (ObjectId == null)
                ObjectId = (string)(await ParseClient.RequestAsync(HttpMethod.Post, "classes/" + className, body).ConfigureAwait(false))["objectId"];
            else
                await ParseClient.RequestAsync(HttpMethod.Put, "classes/" + className + "/" + ObjectId, body).ConfigureAwait(false);
        }

        public Task DeleteAsync() => ParseClient.RequestAsync(HttpMethod.Delete, "classes/" + className + "/" + ObjectId);
    }

    public class ParseQuery<T> where T : ParseObject
    {
        readonly string className;
        readonly JObject where;
        readonly int limit;

        internal ParseQuery(string className, JObject where, int limit)
        {
            this.className = className;
            this.where = where;
            this.limit = limit;
        }

        public ParseQuery<T> WhereEqualTo(string key, object value)
        {
            var narrower = (JObject)where.DeepClone();
            narrower[key] = JToken.FromObject(value);
            return new ParseQuery<T>(className, narrower, limit);
        }

        public ParseQuery<T> Limit(int count) => new ParseQuery<T>(className, where, count);

        Task<JObject> Run(string options) => ParseClient.RequestAsync(HttpMethod.Get,
            "classes/" + className + "?where=" + Uri.EscapeDataString(where.ToString(Formatting.None)) + options);

        public async Task<IEnumerable<T>> FindAsync()
        {
            var answer = await Run(limit > 0 ? "&limit=" + limit : "").ConfigureAwait(false);
            return answer["results"].Select(r => (T)new ParseObject(className, (JObject)r)).ToList();
        }

        public async Task<int> CountAsync() => (int)(await Run("&count=1&limit=0").ConfigureAwait(false))["count"];
    }

    public static class ParseExtensions
    {
        public static async Task SaveAllAsync<T>(this IEnumerable<T> objects) where T : ParseObject
        {
            foreach (var item in objects)
                await item.SaveAsync().ConfigureAwait(false);
        }
    }
}
