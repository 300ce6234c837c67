// Stands in for the back-end's database: the seed's rows and what the app posts, kept in memory for the run.
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Lordalia.Server
{
    /// <summary>
    /// Tables of rows, each row a JSON object named by the app's model properties. Callers lock
    /// the instance while they read or change it.
    /// </summary>
    public sealed class ServerData
    {
        /// <summary>JSON as the app's own serializer writes it: quotes and non-ASCII text left unescaped.</summary>
        public static readonly JsonSerializerOptions Options = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        readonly Dictionary<string, List<JsonObject>> tables = new(StringComparer.OrdinalIgnoreCase);
        internal readonly HashSet<string> Tokens = new();
        /// <summary>Wallet payment requests by merchant transaction id: customer phone and paid flag.</summary>
        internal readonly Dictionary<string, (string Phone, bool Paid)> Payments = new();

        public ServerData(string seedPath)
        {
            foreach (var table in JsonNode.Parse(File.ReadAllText(seedPath)).AsObject())
            {
                tables[table.Key] = table.Value.AsArray().Select(r => r.DeepClone().AsObject()).ToList();
            }
        }

        public List<JsonObject> Table(string name)
        {
            if (!tables.TryGetValue(name, out var rows))
            {
                tables[name] = rows = new List<JsonObject>();
            }
            return rows;
        }

        /// <summary>Stores the row in place of the one with the same Id, or adds it.</summary>
        public void Upsert(string table, JsonObject row)
        {
            var rows = Table(table);
            var i = rows.FindIndex(r => Eq(r, "Id", Str(row, "Id")));
            if (i >= 0) rows[i] = row; else rows.Add(row);
        }

        public JsonObject Pos(string locCode, string posNo) =>
            Table("TransactionPOSCounter").FirstOrDefault(r => Eq(r, "LocCode", locCode) && Eq(r, "PosNo", posNo));

        /// <summary>The property of that name, whatever its letter case; null when the row has none.</summary>
        public static KeyValuePair<string, JsonNode>? Prop(JsonObject row, string name)
        {
            foreach (var p in row)
            {
                if (string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase)) return p;
            }
            return null;
        }

        public static string Str(JsonObject row, string name) => Prop(row, name)?.Value?.ToString() ?? "";

        public static bool Eq(JsonObject row, string name, string value) =>
            string.Equals(Str(row, name), value ?? "", StringComparison.OrdinalIgnoreCase);

        public static void Set(JsonObject row, string name, JsonNode value) => row[Prop(row, name)?.Key ?? name] = value;

        public static int Int(JsonObject row, string name) => int.TryParse(Str(row, name), out var n) ? n : 0;

        public static DateTime? Date(string text) =>
            DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : null;

        public static string Ser(IEnumerable<JsonObject> rows) => JsonSerializer.Serialize(rows.ToList(), Options);
    }
}
