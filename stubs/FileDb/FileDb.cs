// Stand-in for the FileDb library (FileDbNs): a small file database that really stores its records
// in a file in the current directory (the phone's isolated storage). Only the members the app calls.
// The file is JSON holding the schema, the next auto-increment number and the records; it is
// rewritten after every change, so Close only forgets the in-memory copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Unicode;

namespace FileDbNs
{
    /// <summary>
    /// Only four types exist in this stub; FileDb's DataType also has others, such as DateTime and
    /// Byte.
    /// </summary>
    public enum DataType
    {
        Int = 0,
        Bool = 1,
        Double = 2,
        String = 3
    }

    /// <summary>
    /// Only these two comparisons exist here; FileDb's Equality also has others, such as LessThan,
    /// GreaterThan and Like.
    /// </summary>
    public enum Equality
    {
        Equals,
        NotEqual
    }

    public class Field
    {
        public Field(string name, DataType type)
        {
            Name = name;
            Type = type;
        }

        internal string Name { get; }
        internal DataType Type { get; }
        public bool IsPrimaryKey { get; set; }
        /// <summary>When set on the primary key, AddRecord numbers records from this value.</summary>
        public int? AutoIncStart { get; set; }
        public bool IsArray { get; set; }

        internal Type ClrType => Type == DataType.Int ? typeof(int) : Type == DataType.Bool ? typeof(bool)
            : Type == DataType.Double ? typeof(double) : typeof(string);
    }

    /// <summary>Field name to value map passed to AddRecord and UpdateRecordByKey.</summary>
    public class FieldValues : Dictionary<string, object>
    {
    }

    public class FilterExpression
    {
        public FilterExpression(string fieldName, object searchVal, Equality equality)
        {
            FieldName = fieldName;
            SearchVal = searchVal;
            Equality = equality;
        }

        internal string FieldName { get; }
        internal object SearchVal { get; }
        internal Equality Equality { get; }
    }

    public class Record
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        internal Record()
        {
        }

        /// <summary>The field's value typed as the field; null when unset or not in the record.</summary>
        public object this[string fieldName]
        {
            get { return _values.TryGetValue(fieldName, out object v) ? v : null; }
            internal set { _values[fieldName] = value; }
        }
    }

    public class Table
    {
        internal Table()
        {
        }

        public List<Record> Records { get; } = new List<Record>();
    }

    public class FileDb
    {
        private string _path;
        private List<Field> _fields;
        private List<Dictionary<string, object>> _rows;
        private int _nextAutoInc;

        /// <summary>Sort order for field values: nulls first, strings ordinal, others by IComparable.</summary>
        private static readonly IComparer<object> ValueOrder = Comparer<object>.Create((x, y) =>
            x == null || y == null ? (x == null ? (y == null ? 0 : -1) : 1)
            : x is string sx && y is string sy ? string.CompareOrdinal(sx, sy)
            : x is IComparable cx ? cx.CompareTo(y) : 0);

        /// <summary>Loads an existing file; throws FileNotFoundException when it does not exist.</summary>
        public void Open(string dbFileName)
        {
            JsonObject root = JsonNode.Parse(File.ReadAllText(dbFileName)).AsObject();
            List<Field> fields = root["Fields"].AsArray().Select(f => new Field((string)f["Name"], Enum.Parse<DataType>((string)f["Type"]))
            {
                IsPrimaryKey = (bool)f["IsPrimaryKey"],
                AutoIncStart = (int?)f["AutoIncStart"],
                IsArray = (bool)f["IsArray"]
            }).ToList();
            _rows = root["Records"].AsArray().Select(r => fields.ToDictionary(f => f.Name, f => FromJson(f, r[f.Name]))).ToList();
            _path = dbFileName;
            _fields = fields;
            _nextAutoInc = (int)root["NextAutoInc"];
        }

        /// <summary>Creates (or overwrites) the file with an empty table and leaves it open.</summary>
        public void Create(string dbFileName, Field[] fields)
        {
            _path = dbFileName;
            _fields = new List<Field>(fields);
            _rows = new List<Dictionary<string, object>>();
            Field pk = PrimaryKey();
            _nextAutoInc = pk != null && pk.AutoIncStart.HasValue ? pk.AutoIncStart.Value : 0;
            Save();
        }

        public void Close()
        {
            _path = null;
            _fields = null;
            _rows = null;
        }

        /// <summary>Adds a record; fields not given are null. Returns the new key (or index).</summary>
        public int AddRecord(FieldValues values)
        {
            EnsureOpen();
            foreach (string name in values.Keys)
            {
                FindField(name);
            }
            var row = new Dictionary<string, object>();
            foreach (Field f in _fields)
            {
                row[f.Name] = values.TryGetValue(f.Name, out object v) ? ToFieldType(f, v) : null;
            }
            Field pk = PrimaryKey();
            int result = _rows.Count;
            if (pk != null && pk.AutoIncStart.HasValue)
            {
                result = _nextAutoInc;
                row[pk.Name] = ToFieldType(pk, result);
                _nextAutoInc = result + 1;
            }
            else if (pk != null)
            {
                if (row[pk.Name] == null || IndexOfKey(row[pk.Name]) >= 0)
                {
                    throw new InvalidOperationException("Missing or duplicate primary key value for field " + pk.Name);
                }
                result = row[pk.Name] is int i ? i : result;
            }
            _rows.Add(row);
            Save();
            return result;
        }

        /// <summary>Returns the record with the given primary key (or index), or null.</summary>
        public Record GetRecordByKey(object key, string[] fieldList, bool includeIndex)
        {
            EnsureOpen();
            int index = IndexOfKey(key);
            return index < 0 ? null : MakeRecord(index);
        }

        /// <summary>Changes only the given fields of the record with the given key.</summary>
        public void UpdateRecordByKey(object key, FieldValues values)
        {
            EnsureOpen();
            int index = IndexOfKey(key);
            if (index < 0)
            {
                throw new KeyNotFoundException("No record with key " + key);
            }
            foreach (KeyValuePair<string, object> pair in values.ToDictionary(p => p.Key, p => ToFieldType(FindField(p.Key), p.Value)))
            {
                _rows[index][pair.Key] = pair.Value;
            }
            Save();
        }

        public void DeleteRecordByKey(object key)
        {
            EnsureOpen();
            int index = IndexOfKey(key);
            if (index >= 0)
            {
                _rows.RemoveAt(index);
                Save();
            }
        }

        public int DeleteMatchingRecords(FilterExpression filter)
        {
            EnsureOpen();
            Field field = FindField(filter.FieldName);
            int count = _rows.RemoveAll(row => Matches(field, row, filter));
            if (count > 0)
            {
                Save();
            }
            return count;
        }

        /// <summary>
        /// fieldList and includeIndex are ignored here, as in GetRecordByKey and
        /// GetMatchingRecords, so every field comes back and no index is added; in FileDb a field
        /// list limits each record to the listed fields, and includeIndex adds the record's index.
        /// </summary>
        public Table GetAllRecords(string[] fieldList, bool includeIndex, string[] orderByList)
        {
            return Select(null, orderByList);
        }

        public Table GetMatchingRecords(FilterExpression filter, string[] fieldList, bool includeIndex, string[] orderByList)
        {
            return Select(filter, orderByList);
        }

        private Table Select(FilterExpression filter, string[] orderByList)
        {
            EnsureOpen();
            Field filterField = filter == null ? null : FindField(filter.FieldName);
            IEnumerable<int> indexes = Enumerable.Range(0, _rows.Count)
                .Where(i => filter == null || Matches(filterField, _rows[i], filter));
            IOrderedEnumerable<int> ordered = null;
            foreach (string entry in orderByList ?? new string[0])
            {
                bool descending = entry.StartsWith("!");
                string name = FindField(descending ? entry.Substring(1) : entry).Name;
                Func<int, object> keyOf = i => _rows[i][name];
                if (ordered == null)
                {
                    ordered = descending ? indexes.OrderByDescending(keyOf, ValueOrder) : indexes.OrderBy(keyOf, ValueOrder);
                }
                else
                {
                    ordered = descending ? ordered.ThenByDescending(keyOf, ValueOrder) : ordered.ThenBy(keyOf, ValueOrder);
                }
            }
            var table = new Table();
            foreach (int i in ordered ?? indexes)
            {
                table.Records.Add(MakeRecord(i));
            }
            return table;
        }

        private static bool Matches(Field field, Dictionary<string, object> row, FilterExpression filter)
        {
            object value = row[field.Name];
            object target = filter.SearchVal;
            try
            {
                target = ToFieldType(field, target);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
            }
            if (field.Type == DataType.String && !field.IsArray)
            {
                value = value ?? "";
                target = target ?? "";
            }
            bool equal = Equals(value, target);
            return filter.Equality == Equality.Equals ? equal : !equal;
        }

        /// <summary>A copy of the row with every field; the app asks for no field list and no index.</summary>
        private Record MakeRecord(int index)
        {
            var record = new Record();
            foreach (Field f in _fields)
            {
                record[f.Name] = _rows[index][f.Name];
            }
            return record;
        }

        private int IndexOfKey(object key)
        {
            Field pk = PrimaryKey();
            if (pk == null)
            {
                int i = Convert.ToInt32(key, CultureInfo.InvariantCulture);
                return i >= 0 && i < _rows.Count ? i : -1;
            }
            object wanted = ToFieldType(pk, key);
            return _rows.FindIndex(row => Equals(row[pk.Name], wanted));
        }

        private Field PrimaryKey()
        {
            return _fields.FirstOrDefault(f => f.IsPrimaryKey);
        }

        private Field FindField(string name)
        {
            Field field = _fields.FirstOrDefault(f => f.Name == name);
            if (field == null)
            {
                throw new ArgumentException("No such field: " + name);
            }
            return field;
        }

        private void EnsureOpen()
        {
            if (_path == null)
            {
                throw new InvalidOperationException("The database is not open.");
            }
        }

        private static object ToFieldType(Field field, object value)
        {
            if (value == null)
            {
                return null;
            }
            if (!field.IsArray)
            {
                return Convert.ChangeType(value, field.ClrType, CultureInfo.InvariantCulture);
            }
            if (value is string || !(value is IEnumerable items))
            {
                throw new InvalidCastException("Field " + field.Name + " needs an array value.");
            }
            List<object> list = items.Cast<object>().ToList();
            Array array = Array.CreateInstance(field.ClrType, list.Count);
            for (int i = 0; i < list.Count; i++)
            {
                array.SetValue(list[i] == null ? null : Convert.ChangeType(list[i], field.ClrType, CultureInfo.InvariantCulture), i);
            }
            return array;
        }

        private static object FromJson(Field field, JsonNode node)
        {
            if (node == null)
            {
                return null;
            }
            if (field.IsArray)
            {
                return ToFieldType(field, node.AsArray().Select(n => n == null ? null : FromJson(new Field(field.Name, field.Type), n)).ToList());
            }
            return field.Type == DataType.Int ? node.GetValue<int>() : field.Type == DataType.Bool ? node.GetValue<bool>()
                : field.Type == DataType.Double ? node.GetValue<double>() : node.GetValue<string>();
        }

        private void Save()
        {
            var fields = new JsonArray(_fields.Select(f => (JsonNode)new JsonObject
            {
                ["Name"] = f.Name,
                ["Type"] = f.Type.ToString(),
                ["IsPrimaryKey"] = f.IsPrimaryKey,
                ["AutoIncStart"] = f.AutoIncStart,
                ["IsArray"] = f.IsArray
            }).ToArray());
            var records = new JsonArray(_rows.Select(row => (JsonNode)new JsonObject(
                _fields.Select(f => KeyValuePair.Create(f.Name, JsonSerializer.SerializeToNode(row[f.Name]))))).ToArray());
            var root = new JsonObject { ["Fields"] = fields, ["NextAutoInc"] = _nextAutoInc, ["Records"] = records };
            var options = new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.Create(UnicodeRanges.All) };
            File.WriteAllText(_path, root.ToJsonString(options));
        }
    }
}
