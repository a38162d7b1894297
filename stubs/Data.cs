// Stand-in for the database side of the Nolics.ORMapper.Base mapper, on PostgreSQL through
// Npgsql: the provider that holds the connection and builds the schema, the identity map, and the
// loading of mapped objects.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Npgsql;

namespace Nolics.ORMapper.Base
{
    /// <summary>A database, reached through a connection string.</summary>
    public class OdbDataProvider
    {
        internal OdbDataProvider(string connectionString)
        {
            ConnectionString = connectionString;
        }

        internal string ConnectionString { get; private set; }

        internal NpgsqlConnection Open()
        {
            NpgsqlConnection connection = new NpgsqlConnection(ConnectionString);
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Creates the table of each registered class that has none, and adds the columns that an
        /// existing table lacks; stored rows stay.
        /// </summary>
        public void Upgrade()
        {
            using (NpgsqlConnection connection = Open())
            {
                foreach (ClassMap map in Nolics.ORMapper.DataConnection.Classes.Select(ClassMap.Of))
                {
                    HashSet<string> existing = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    using (NpgsqlCommand command = new NpgsqlCommand(
                        "SELECT column_name FROM information_schema.columns WHERE table_schema = current_schema() AND table_name = @table", connection))
                    {
                        command.Parameters.AddWithValue("table", map.Table.ToLowerInvariant());
                        using (NpgsqlDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                existing.Add(reader.GetString(0));
                            }
                        }
                    }
                    IEnumerable<string> ddl = existing.Count == 0
                        ? new[] { "CREATE TABLE " + map.Table + " (" + string.Join(", ", map.Columns.Select(c => c.Name + " " + c.Value.SqlType))
                            + ", PRIMARY KEY (" + string.Join(", ", map.KeyColumns) + "))" }
                        : map.Columns.Where(c => !existing.Contains(c.Name)).Select(c => "ALTER TABLE " + map.Table + " ADD COLUMN " + c.Name + " " + c.Value.SqlType);
                    foreach (string sql in ddl)
                    {
                        using (NpgsqlCommand command = new NpgsqlCommand(sql, connection))
                        {
                            command.ExecuteNonQuery();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Identity map: one object per stored row of a database, so a row read again comes back as
    /// the object already held.
    /// </summary>
    public class ObDataCache
    {
        private static readonly ObDataCache current = new ObDataCache();
        private readonly Dictionary<string, IOdbClass> objects = new Dictionary<string, IOdbClass>();

        public static ObDataCache Current
        {
            get { return current; }
        }

        internal static string KeyOf(OdbDataProvider provider, ClassMap map, IEnumerable<object> keys)
        {
            return provider.ConnectionString + "|" + map.Table + "|" + string.Join("|", keys);
        }

        internal IOdbClass Find(string key)
        {
            IOdbClass obj;
            return objects.TryGetValue(key, out obj) ? obj : null;
        }

        internal void Put(string key, IOdbClass obj)
        {
            objects[key] = obj;
        }

        internal void Remove(string key)
        {
            objects.Remove(key);
        }
    }

    /// <summary>Loads mapped objects.</summary>
    public static class OdbClass
    {
        /// <summary>The stored object with obj's primary key, or null.</summary>
        public static IOdbClass LoadByPrimaryKey(IOdbClass obj, OdbDataProvider provider, ObDataCache cache)
        {
            return Find(obj.GetType(), provider, cache, obj.GetPrimaryKey().Keys());
        }

        internal static IOdbClass Find(Type type, OdbDataProvider provider, ObDataCache cache, object[] keys)
        {
            ClassMap map = ClassMap.Of(type);
            List<IOdbClass> found = Select(map, provider, cache, Conditions.ForKey(map, keys), null);
            if (found.Count == 0)
            {
                cache.Remove(ObDataCache.KeyOf(provider, map, keys));
                return null;
            }
            return found[0];
        }

        /// <summary>
        /// The objects of the rows that match, through the identity map. A held object takes the
        /// stored values, unless it is in a transaction or has unsaved changes.
        /// </summary>
        internal static List<IOdbClass> Select(ClassMap map, OdbDataProvider provider, ObDataCache cache, Conditions where, string orderBy)
        {
            List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
            using (NpgsqlConnection connection = provider.Open())
            using (NpgsqlCommand command = where.Command("SELECT * FROM " + map.Table, connection))
            {
                if (!string.IsNullOrEmpty(orderBy))
                {
                    command.CommandText += " ORDER BY " + orderBy;
                }
                using (NpgsqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Dictionary<string, object> row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            row[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                        }
                        rows.Add(row);
                    }
                }
            }
            List<IOdbClass> result = new List<IOdbClass>();
            foreach (Dictionary<string, object> row in rows)
            {
                string key = ObDataCache.KeyOf(provider, map, map.KeyColumns.Select(c => row[c]));
                IOdbClass held = cache.Find(key);
                if (held == null || (held.CurrentTransaction == null && !IsChanged(held)))
                {
                    held = (IOdbClass)(held ?? (IOdbClass)Activator.CreateInstance(map.Type)).LoadDSData(new OdbSerializationLoad(provider, cache, row));
                    cache.Put(key, held);
                }
                result.Add(held);
            }
            return result;
        }

        internal static bool IsChanged(IOdbClass obj)
        {
            OdbSerializationSave values = new OdbSerializationSave();
            obj.SaveDSData(values);
            return values.Changed;
        }
    }

    /// <summary>The table, columns and key of a mapped class.</summary>
    internal class ClassMap
    {
        private static readonly Dictionary<Type, ClassMap> maps = new Dictionary<Type, ClassMap>();

        private ClassMap(Type type)
        {
            Type = type;
            Table = type.GetCustomAttribute<NObjectAttribute>().TableName;
            Columns = type.GetProperties()
                .Where(p => p.GetCustomAttribute<ValueAttribute>() != null)
                .Select(p => new ColumnMap { Name = p.Name, Value = p.GetCustomAttribute<ValueAttribute>() })
                .ToList();
            // The nested PrimaryKey's f__ fields name the key columns.
            KeyColumns = type.GetNestedType("PrimaryKey").GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                .Where(f => f.Name.StartsWith("f__"))
                .Select(f => f.Name.Substring(3))
                .ToArray();
            Parents = type.GetProperties().Where(p => p.GetCustomAttribute<LinkToAttribute>() != null).Select(p => p.PropertyType).ToList();
        }

        internal Type Type { get; private set; }
        internal string Table { get; private set; }
        internal List<ColumnMap> Columns { get; private set; }
        internal string[] KeyColumns { get; private set; }
        internal List<Type> Parents { get; private set; }

        /// <summary>0 for a class that links to no parent, else one more than its deepest parent.</summary>
        internal int Depth
        {
            get { return Parents.Count == 0 ? 0 : Parents.Max(p => Of(p).Depth) + 1; }
        }

        internal static ClassMap Of(Type type)
        {
            lock (maps)
            {
                ClassMap map;
                if (!maps.TryGetValue(type, out map))
                {
                    maps[type] = map = new ClassMap(type);
                }
                return map;
            }
        }

        internal ColumnMap Column(string name)
        {
            return Columns.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }

    internal class ColumnMap
    {
        internal string Name;
        internal ValueAttribute Value;
    }

    /// <summary>A WHERE clause on a mapped class's table, its values passed as parameters.</summary>
    internal class Conditions
    {
        private readonly ClassMap map;
        private readonly List<string> parts = new List<string>();
        private readonly List<object> values = new List<object>();

        internal Conditions(ClassMap map)
        {
            this.map = map;
        }

        /// <summary>The row whose key columns hold the keys.</summary>
        internal static Conditions ForKey(ClassMap map, object[] keys)
        {
            Conditions where = new Conditions(map);
            for (int i = 0; i < keys.Length; i++)
            {
                where.Add(map.KeyColumns[i], "=", keys[i]);
            }
            return where;
        }

        internal void Add(string field, string op, object value)
        {
            ColumnMap column = map.Column(field);
            if (column != null)
            {
                value = column.Value.ToDS(value);
            }
            parts.Add(field + " " + op + " @p" + values.Count);
            values.Add(value ?? DBNull.Value);
        }

        internal static string Operator(QueryCondition condition)
        {
            switch (condition)
            {
                case QueryCondition.Contains:
                    return "LIKE";
                case QueryCondition.GreaterThanOrEqualsTo:
                    return ">=";
                case QueryCondition.LessThanOrEqualsTo:
                    return "<=";
                default:
                    return "=";
            }
        }

        internal NpgsqlCommand Command(string sql, NpgsqlConnection connection)
        {
            NpgsqlCommand command = new NpgsqlCommand(sql + (parts.Count == 0 ? "" : " WHERE " + string.Join(" AND ", parts)), connection);
            for (int i = 0; i < values.Count; i++)
            {
                command.Parameters.AddWithValue("p" + i, values[i]);
            }
            return command;
        }
    }
}
