// Stand-in for the Parse SDK: a query answers from <class>.json in the folder named by the setting
// HEARTS_PARSE (default stubs/parse), a JSON array of the class's objects.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;

namespace Parse
{
    public class ParseObject
    {
        readonly JsonElement fields;

        ParseObject(JsonElement fields)
        {
            this.fields = fields;
        }

        public static ParseQuery<ParseObject> GetQuery(string className)
        {
            return new ParseQuery<ParseObject>(className, e => new ParseObject(e));
        }

        public T Get<T>(string key)
        {
            return fields.GetProperty(key).Deserialize<T>();
        }
    }

    public class ParseQuery<T>
    {
        readonly string className;
        readonly Func<JsonElement, T> create;

        internal ParseQuery(string className, Func<JsonElement, T> create)
        {
            this.className = className;
            this.create = create;
        }

        // Faults, as the real query does, when the class has no object.
        public Task<T> FirstAsync()
        {
            return Task.Run(() =>
            {
                string folder = Environment.GetEnvironmentVariable("HEARTS_PARSE") ?? Path.Combine("stubs", "parse");
                string file = Path.Combine(folder, className + ".json");
                if (!File.Exists(file))
                    throw new InvalidOperationException("No results matched the query.");
                List<JsonElement> objects = JsonSerializer.Deserialize<List<JsonElement>>(File.ReadAllText(file));
                if (objects.Count == 0)
                    throw new InvalidOperationException("No results matched the query.");
                return create(objects[0]);
            });
        }
    }
}
