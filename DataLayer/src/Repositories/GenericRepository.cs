using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using Dapper;
using Newtonsoft.Json;
using track.domain.Entities;

namespace DataLayer.Repositories
{
    /// <summary>
    /// Reads and writes the entities through Dapper. Each entity names its table with [Table] and
    /// its key with [Key]; [NotMapped] and read-only properties are not written. Removal is a soft
    /// delete (deletedAt), and every insert, update and delete leaves an AuditLog row naming the
    /// acting user set on this repository.
    /// </summary>
    public class GenericRepository
    {
        private readonly string _connectionString;

        private static readonly ConcurrentDictionary<Type, EntityMap> Maps = new ConcurrentDictionary<Type, EntityMap>();

        public Guid IdEmployees { get; set; }
        public string IpAddress { get; set; }
        public string App { get; set; }
        public string BrowserInfo { get; set; }
        public string DeviceInfo { get; set; }
        public bool SendToCloud { get; set; }

        static GenericRepository()
        {
            // Entities leave dates they do not use at DateTime.MinValue, which only datetime2 holds.
            SqlMapper.AddTypeMap(typeof(DateTime), DbType.DateTime2);
            SqlMapper.AddTypeMap(typeof(DateTime?), DbType.DateTime2);
        }

        public GenericRepository(string connectionString)
        {
            _connectionString = connectionString;
        }

        private SqlConnection Open()
        {
            var connection = new SqlConnection(_connectionString);
            connection.Open();
            return connection;
        }

        private sealed class EntityMap
        {
            public string Table;
            public PropertyInfo Key;
            public List<PropertyInfo> Columns;
        }

        private static EntityMap Map(Type type)
        {
            return Maps.GetOrAdd(type, t =>
            {
                var table = t.GetCustomAttribute<TableAttribute>()
                    ?? throw new InvalidOperationException(t.Name + " names no table");
                var columns = t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0
                        && !p.IsDefined(typeof(NotMappedAttribute)) && IsColumnType(p.PropertyType))
                    .ToList();
                var key = columns.FirstOrDefault(p => p.IsDefined(typeof(KeyAttribute)))
                    ?? throw new InvalidOperationException(t.Name + " names no key");
                return new EntityMap { Table = table.Name, Key = key, Columns = columns };
            });
        }

        private static bool IsColumnType(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(Guid) || type == typeof(DateTime)
                || type == typeof(decimal) || type == typeof(TimeSpan) || type == typeof(byte[]);
        }

        public bool Insert<T>(T dto)
        {
            var map = Map(typeof(T));
            // A new row gets its key here when the caller left it empty, so callers can read it after.
            if (map.Key.PropertyType == typeof(Guid) && (Guid)map.Key.GetValue(dto) == Guid.Empty)
                map.Key.SetValue(dto, Guid.NewGuid());
            if (dto is EntityBase entity && entity.CreatedAt == null)
                entity.CreatedAt = DateTime.Now;

            using (var connection = Open())
            {
                bool done = connection.Execute(InsertSql(map), dto) == 1;
                if (done) Audit(connection, map, "Insert", map.Key.GetValue(dto), null, dto);
                return done;
            }
        }

        private static string InsertSql(EntityMap map)
        {
            return $"INSERT INTO [{map.Table}] ({string.Join(", ", map.Columns.Select(c => "[" + c.Name + "]"))}) " +
                $"VALUES ({string.Join(", ", map.Columns.Select(c => "@" + c.Name))})";
        }

        public bool Update<T>(T dto)
        {
            var map = Map(typeof(T));
            string sql = $"UPDATE [{map.Table}] SET {string.Join(", ", map.Columns.Where(c => c != map.Key).Select(c => "[" + c.Name + "] = @" + c.Name))} " +
                $"WHERE [{map.Key.Name}] = @{map.Key.Name}";
            using (var connection = Open())
            {
                object id = map.Key.GetValue(dto);
                T old = Get<T>(connection, map, id);
                bool done = connection.Execute(sql, dto) > 0;
                if (done) Audit(connection, map, "Update", id, old, dto);
                return done;
            }
        }

        /// <summary>
        /// Soft-deletes the rows whose key, or the given column, equals id: they get a deletedAt
        /// time and stay in the table.
        /// </summary>
        public bool Delete<T>(object id, string column = null)
        {
            var map = Map(typeof(T));
            string where = $"[{column ?? map.Key.Name}] = @id";
            using (var connection = Open())
            {
                var old = connection.Query<T>($"SELECT * FROM [{map.Table}] WHERE {where} AND deletedAt IS NULL", new { id }).ToList();
                bool done = connection.Execute($"UPDATE [{map.Table}] SET deletedAt = @now WHERE {where} AND deletedAt IS NULL", new { id, now = DateTime.Now }) > 0;
                foreach (T row in old)
                    Audit(connection, map, "Delete", map.Key.GetValue(row), row, null);
                return done;
            }
        }

        /// <summary>The row with this key, deleted or not; null when there is none.</summary>
        public T Get<T>(object id)
        {
            using (var connection = Open())
            {
                return Get<T>(connection, Map(typeof(T)), id);
            }
        }

        private static T Get<T>(IDbConnection connection, EntityMap map, object id)
        {
            return connection.Query<T>($"SELECT * FROM [{map.Table}] WHERE [{map.Key.Name}] = @id", new { id }).FirstOrDefault();
        }

        /// <summary>
        /// The rows not deleted, narrowed by extraWhere (SQL that starts with AND) and sorted by the
        /// orderBy column when one is given.
        /// </summary>
        public IEnumerable<T> GetAll<T>(string orderBy = null, bool ascending = true, string extraWhere = "")
        {
            var map = Map(typeof(T));
            string sql = $"SELECT * FROM [{map.Table}] WHERE deletedAt IS NULL {extraWhere}";
            if (!string.IsNullOrEmpty(orderBy))
                sql += $" ORDER BY {orderBy} {(ascending ? "ASC" : "DESC")}";
            using (var connection = Open())
            {
                return connection.Query<T>(sql).ToList();
            }
        }

        public IEnumerable<T> QueryCustom<T>(string sql, object param = null)
        {
            using (var connection = Open())
            {
                return connection.Query<T>(sql, param).ToList();
            }
        }

        /// <summary>
        /// One object per type of each row, the columns split at the splitOn columns, handed to map
        /// in the order of types.
        /// </summary>
        public IEnumerable<TRet> QueryMultipleObjects<TRet>(string sql, Type[] types, Func<object[], TRet> map, object param = null, string splitOn = "Id")
        {
            using (var connection = Open())
            {
                return connection.Query(sql, types, map, param, splitOn: splitOn).ToList();
            }
        }

        public T QueryScalar<T>(string sql, object param = null)
        {
            using (var connection = Open())
            {
                return connection.ExecuteScalar<T>(sql, param);
            }
        }

        /// <summary>
        /// Runs an update or soft delete written by the caller. sqlJson selects the rows it touches,
        /// read before the change, so each gets its audit row keyed by keyColumn.
        /// </summary>
        public bool UpdateDeleteCustom(string sql, string keyColumn, string tableName, string sqlJson = null)
        {
            using (var connection = Open())
            {
                var before = string.IsNullOrEmpty(sqlJson)
                    ? new List<IDictionary<string, object>>()
                    : connection.Query(sqlJson).Select(r => (IDictionary<string, object>)r).ToList();
                bool done = connection.Execute(sql) > 0;
                string action = sql.IndexOf("deletedAt", StringComparison.OrdinalIgnoreCase) >= 0 ? "Delete" : "Update";
                foreach (var row in before)
                {
                    var key = row.FirstOrDefault(c => string.Equals(c.Key, keyColumn, StringComparison.OrdinalIgnoreCase));
                    WriteAudit(connection, tableName, action, key.Value, JsonConvert.SerializeObject(row), null);
                }
                return done;
            }
        }

        /// <summary>Runs the statement and gives the number of rows it changed.</summary>
        public int ExecuteCustom(string sql, object param = null)
        {
            using (var connection = Open())
            {
                return connection.Execute(sql, param);
            }
        }

        private void Audit(IDbConnection connection, EntityMap map, string action, object id, object oldValues, object newValues)
        {
            if (map.Table == "AuditLog") return;
            WriteAudit(connection, map.Table, action, id,
                oldValues == null ? null : JsonConvert.SerializeObject(oldValues),
                newValues == null ? null : JsonConvert.SerializeObject(newValues));
        }

        private void WriteAudit(IDbConnection connection, string table, string action, object id, string oldValues, string newValues)
        {
            var audit = new AuditLogDto
            {
                IdAuditLog = Guid.NewGuid(),
                IdEmployees = IdEmployees,
                IpAddress = IpAddress,
                TableName = table,
                Action = action,
                ActionDate = DateTime.Now,
                OldValues = oldValues,
                NewValues = newValues,
                App = App,
                Browser = BrowserInfo,
                Device = DeviceInfo,
                RecordId = id is Guid g ? g : Guid.TryParse(id?.ToString(), out Guid parsed) ? parsed : Guid.Empty,
                CreatedAt = DateTime.Now
            };
            connection.Execute(InsertSql(Map(typeof(AuditLogDto))), audit);
        }
    }
}
