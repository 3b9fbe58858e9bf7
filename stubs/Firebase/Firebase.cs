// Stand-in for the Firebase Unity SDK's app and Realtime Database (namespaces Firebase and Firebase.Database):
// not Firebase's code. The database is one JSON tree, kept in the file that the setting FIREBASE_DATABASE_FILE
// names (read when that setting is first used, written back after each SetValueAsync), else in memory.
// ValueChanged handlers stay until removed, and hear of every write at, above or under their path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace Firebase
{
    public class FirebaseApp
    {
        public static FirebaseApp GetInstance(string name)
        {
            return new FirebaseApp();
        }
    }
}

namespace Firebase.Database
{
    public class FirebaseDatabase
    {
        static FirebaseDatabase instance;
        readonly string file;
        internal readonly JsonObject root;
        internal readonly List<(DatabaseReference reference, EventHandler<ValueChangedEventArgs> handler)> listeners = new();

        FirebaseDatabase(string file)
        {
            this.file = file;
            root = file == null ? new JsonObject() : JsonNode.Parse(File.ReadAllText(file)).AsObject();
        }

        public static FirebaseDatabase DefaultInstance
        {
            get
            {
                string file = Environment.GetEnvironmentVariable("FIREBASE_DATABASE_FILE");
                if (instance == null || instance.file != file)
                {
                    instance = new FirebaseDatabase(file);
                }
                return instance;
            }
        }

        public DatabaseReference GetReference(string path)
        {
            return new DatabaseReference(this, new string[0]).Child(path);
        }

        internal void save()
        {
            if (file != null)
            {
                File.WriteAllText(file, root.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
            }
        }
    }

    public class DatabaseReference
    {
        static long lastKey;
        readonly FirebaseDatabase database;
        readonly string[] path;

        internal DatabaseReference(FirebaseDatabase database, string[] path)
        {
            this.database = database;
            this.path = path;
        }

        public string Key
        {
            get { return path.LastOrDefault(); }
        }

        public DatabaseReference Child(string pathString)
        {
            return new DatabaseReference(database, path.Concat(pathString.Split('/', StringSplitOptions.RemoveEmptyEntries)).ToArray());
        }

        // A new child whose key sorts after every key pushed before it.
        public DatabaseReference Push()
        {
            // Keys are "-" plus 16 hex digits of a tick count, which keeps them in push order; the
            // SDK's push keys are 20 characters made of time and random characters.
            lastKey = Math.Max(lastKey + 1, DateTime.UtcNow.Ticks);
            return Child("-" + lastKey.ToString("x16"));
        }

        public Task SetValueAsync(object value)
        {
            JsonObject parent = database.root;
            foreach (string name in path.Take(path.Length - 1))
            {
                if (parent[name] is not JsonObject next)
                {
                    next = new JsonObject();
                    parent[name] = next;
                }
                parent = next;
            }
            // The write, the file save and every matching handler call all happen here, before the
            // method returns, and the returned task is already complete; in the Firebase SDK the
            // task completes only once the server has taken the write.
            parent[Key] = JsonSerializer.SerializeToNode(value);
            database.save();
            foreach (var listener in database.listeners.ToList().Where(l => l.reference.path.Zip(path).All(names => names.First == names.Second)))
            {
                listener.reference.fire(listener.handler);
            }
            return Task.CompletedTask;
        }

        // A handler gets at once the snapshot of this path as it is stored, and again after each write that touches it.
        public event EventHandler<ValueChangedEventArgs> ValueChanged
        {
            add
            {
                database.listeners.Add((this, value));
                fire(value);
            }
            remove
            {
                database.listeners.Remove((this, value));
            }
        }

        void fire(EventHandler<ValueChangedEventArgs> handler)
        {
            JsonNode node = path.Aggregate((JsonNode)database.root, (parent, name) => (parent as JsonObject)?[name]);
            handler(this, new ValueChangedEventArgs(new DataSnapshot(Key, node?.DeepClone())));
        }
    }

    public class ValueChangedEventArgs : EventArgs
    {
        public DataSnapshot Snapshot { get; }

        public ValueChangedEventArgs(DataSnapshot snapshot)
        {
            Snapshot = snapshot;
        }
    }

    public class DataSnapshot
    {
        readonly JsonNode node;

        internal DataSnapshot(string key, JsonNode node)
        {
            Key = key;
            this.node = node;
        }

        public string Key { get; }

        // The stored string or number; null where nothing is stored.
        public object Value
        {
            get
            {
                switch (node?.GetValueKind())
                {
                    case null:
                        return null;
                    case JsonValueKind.String:
                        return node.GetValue<string>();
                    case JsonValueKind.Number:
                        return long.TryParse(node.ToJsonString(), out long whole) ? whole : node.GetValue<double>();
                    // Booleans, arrays and objects come back as the JsonNode itself; the Firebase
                    // SDK gives bool, List<object> and Dictionary<string, object> for these.
                    default:
                        return node;
                }
            }
        }

        public long ChildrenCount
        {
            get { return (node as JsonObject)?.Count ?? 0; }
        }

        public IEnumerable<DataSnapshot> Children
        {
            get { return (node as JsonObject ?? new JsonObject()).Select(child => new DataSnapshot(child.Key, child.Value)); }
        }

        public DataSnapshot Child(string name)
        {
            return new DataSnapshot(name, (node as JsonObject)?[name]);
        }
    }
}
