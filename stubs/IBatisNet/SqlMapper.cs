// Stand-in for the iBatis.NET DataMapper, with only the members that PriteNor's MyBatisBase and
// DAOs call. It reads iBatis config files and SQL maps (data source, sqlMap resources, statements
// with #Name# parameters and $Name$ substitution, resultMap with nested selects) and hands the SQL
// on to Dapper over MySqlConnector.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml.Linq;
using Dapper;
using IBatisNet.DataMapper.SessionStore;
using MySqlConnector;

namespace IBatisNet.DataMapper
{
    /// <summary>
    /// Runs the mapped statements of one config file.
    /// </summary>
    public interface ISqlMapper
    {
        string Id { get; }

        ISessionStore SessionStore { get; set; }

        T QueryForObject<T>(string statementName, object parameterObject);

        IList<T> QueryForList<T>(string statementName, object parameterObject);

        object Insert(string statementName, object parameterObject);

        int Update(string statementName, object parameterObject);

        int Delete(string statementName, object parameterObject);

        void BeginTransaction();

        void CommitTransaction();

        void RollBackTransaction();
    }

    /// <summary>
    /// A statement of a SQL map: its SQL and, for a select, the result map of its nested selects.
    /// </summary>
    internal class Statement
    {
        public string Sql { get; set; }

        public string ResultMap { get; set; }
    }

    /// <summary>
    /// A result of a result map that a nested select fills: property, key column and statement id.
    /// </summary>
    internal class NestedResult
    {
        public string Property { get; set; }

        public string Column { get; set; }

        public string Select { get; set; }
    }

    /// <summary>
    /// An open connection and its transaction, shared by the statements between BeginTransaction
    /// and CommitTransaction or RollBackTransaction.
    /// </summary>
    public class SqlMapSession
    {
        public IDbConnection Connection { get; set; }

        public IDbTransaction Transaction { get; set; }
    }

    /// <summary>
    /// <see cref="ISqlMapper"/> over MySqlConnector, mapping rows with Dapper.
    /// </summary>
    public class SqlMapper : ISqlMapper
    {
        private static readonly Regex Parameter = new Regex(@"#([^#:,]+)[^#]*#");
        private static readonly Regex Substitution = new Regex(@"\$([^$]+)\$");

        private readonly string connectionString;
        private readonly IDictionary<string, Statement> statements;
        private readonly IDictionary<string, IList<NestedResult>> resultMaps;

        internal SqlMapper(string id, string connectionString, IDictionary<string, Statement> statements, IDictionary<string, IList<NestedResult>> resultMaps)
        {
            this.Id = id;
            this.connectionString = connectionString;
            this.statements = statements;
            this.resultMaps = resultMaps;
        }

        public string Id { get; private set; }

        public ISessionStore SessionStore { get; set; }

        public T QueryForObject<T>(string statementName, object parameterObject)
        {
            var list = this.QueryForList(typeof(T), statementName, parameterObject);
            return list.Count > 0 ? (T)list[0] : default(T);
        }

        public IList<T> QueryForList<T>(string statementName, object parameterObject)
        {
            return (IList<T>)this.QueryForList(typeof(T), statementName, parameterObject);
        }

        public object Insert(string statementName, object parameterObject)
        {
            this.Execute(statementName, parameterObject);
            return null;
        }

        public int Update(string statementName, object parameterObject)
        {
            return this.Execute(statementName, parameterObject);
        }

        public int Delete(string statementName, object parameterObject)
        {
            return this.Execute(statementName, parameterObject);
        }

        public void BeginTransaction()
        {
            var connection = new MySqlConnection(this.connectionString);
            connection.Open();
            this.SessionStore.Store(new SqlMapSession { Connection = connection, Transaction = connection.BeginTransaction() });
        }

        public void CommitTransaction()
        {
            this.EndTransaction(true);
        }

        public void RollBackTransaction()
        {
            this.EndTransaction(false);
        }

        private void EndTransaction(bool commit)
        {
            var session = this.SessionStore.LocalSession;
            this.SessionStore.Dispose();
            if (session != null)
            {
                if (commit)
                {
                    session.Transaction.Commit();
                }
                else
                {
                    session.Transaction.Rollback();
                }
                session.Connection.Dispose();
            }
        }

        private int Execute(string statementName, object parameterObject)
        {
            return this.Run((connection, transaction) =>
            {
                DynamicParameters parameters;
                var sql = this.Prepare(statementName, parameterObject, out parameters);
                return connection.Execute(sql, parameters, transaction);
            });
        }

        private IList QueryForList(Type type, string statementName, object parameterObject)
        {
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type));
            IList<NestedResult> nested = new List<NestedResult>();
            var statement = this.GetStatement(statementName);
            if (statement.ResultMap != null)
            {
                nested = this.resultMaps[statement.ResultMap];
            }
            var keys = new List<object[]>();
            this.Run((connection, transaction) =>
            {
                DynamicParameters parameters;
                var sql = this.Prepare(statementName, parameterObject, out parameters);
                using (var reader = connection.ExecuteReader(sql, parameters, transaction))
                {
                    var simple = type.IsPrimitive || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime);
                    var parse = simple ? null : reader.GetRowParser(type);
                    while (reader.Read())
                    {
                        list.Add(simple ? (reader.IsDBNull(0) ? null : Convert.ChangeType(reader.GetValue(0), type)) : parse(reader));
                        keys.Add(nested.Select(result => reader[result.Column]).ToArray());
                    }
                }
                return 0;
            });
            for (var row = 0; row < list.Count; row++)
            {
                for (var i = 0; i < nested.Count; i++)
                {
                    var property = type.GetProperty(nested[i].Property);
                    var itemType = property.PropertyType.GetGenericArguments()[0];
                    property.SetValue(list[row], this.QueryForList(itemType, nested[i].Select, keys[row][i]), null);
                }
            }
            return list;
        }

        private Statement GetStatement(string statementName)
        {
            Statement statement;
            if (!this.statements.TryGetValue(statementName, out statement))
            {
                throw new ArgumentException("No statement named " + statementName + " in " + this.Id + ".");
            }
            return statement;
        }

        /// <summary>
        /// Substitutes $Name$ text and turns each #Name# into a parameter bound from the parameter
        /// object.
        /// </summary>
        private string Prepare(string statementName, object parameterObject, out DynamicParameters parameters)
        {
            var bound = new DynamicParameters();
            var sql = Substitution.Replace(this.GetStatement(statementName).Sql, match => Convert.ToString(GetValue(parameterObject, match.Groups[1].Value)));
            sql = Parameter.Replace(sql, match =>
            {
                var name = match.Groups[1].Value.Trim();
                bound.Add(name, GetValue(parameterObject, name));
                return "@" + name;
            });
            parameters = bound;
            return sql;
        }

        /// <summary>
        /// A primitive parameter object binds every name; a dictionary binds by key (a missing key
        /// as null); any other object by property.
        /// </summary>
        private static object GetValue(object parameterObject, string name)
        {
            var dictionary = parameterObject as IDictionary;
            if (parameterObject == null || dictionary != null)
            {
                return dictionary != null && dictionary.Contains(name) ? dictionary[name] : null;
            }
            var type = parameterObject.GetType();
            if (type.IsPrimitive || type.IsEnum || parameterObject is string || parameterObject is decimal || parameterObject is DateTime)
            {
                return parameterObject;
            }
            var property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            return property == null ? null : property.GetValue(parameterObject, null);
        }

        /// <summary>
        /// Runs on the session's connection and transaction when one is open, else on a connection
        /// of its own.
        /// </summary>
        private T Run<T>(Func<IDbConnection, IDbTransaction, T> action)
        {
            var session = this.SessionStore == null ? null : this.SessionStore.LocalSession;
            if (session != null)
            {
                return action(session.Connection, session.Transaction);
            }
            using (var connection = new MySqlConnection(this.connectionString))
            {
                connection.Open();
                return action(connection, null);
            }
        }
    }
}

namespace IBatisNet.DataMapper.Configuration
{
    /// <summary>
    /// Builds an <see cref="ISqlMapper"/> from an iBatis config file in the application's base
    /// folder.
    /// </summary>
    public class DomSqlMapBuilder
    {
        public ISqlMapper Configure(string resource)
        {
            var config = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, resource));
            var connectionString = (string)Elements(config, "dataSource").First().Attribute("connectionString");
            var statements = new Dictionary<string, Statement>();
            var resultMaps = new Dictionary<string, IList<NestedResult>>();
            foreach (var sqlMap in Elements(config, "sqlMap"))
            {
                var map = XDocument.Load(OpenMap(sqlMap));
                foreach (var resultMap in Elements(map, "resultMap"))
                {
                    resultMaps[(string)resultMap.Attribute("id")] = Elements(resultMap, "result")
                        .Where(result => result.Attribute("select") != null)
                        .Select(result => new NestedResult { Property = (string)result.Attribute("property"), Column = (string)result.Attribute("column"), Select = (string)result.Attribute("select") })
                        .ToList();
                }
                foreach (var element in map.Descendants().Where(e => new[] { "select", "insert", "update", "delete" }.Contains(e.Name.LocalName)))
                {
                    statements[(string)element.Attribute("id")] = new Statement { Sql = element.Value, ResultMap = (string)element.Attribute("resultMap") };
                }
            }
            return new SqlMapper(resource, connectionString, statements, resultMaps);
        }

        private static IEnumerable<XElement> Elements(XContainer container, string name)
        {
            return container.Descendants().Where(e => e.Name.LocalName == name);
        }

        /// <summary>
        /// A sqlMap names a file by resource (from the base folder) or an embedded resource by
        /// embedded ("Resource.Name, Assembly").
        /// </summary>
        private static Stream OpenMap(XElement sqlMap)
        {
            var embedded = (string)sqlMap.Attribute("embedded");
            if (embedded == null)
            {
                return File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, (string)sqlMap.Attribute("resource")));
            }
            var parts = embedded.Split(',');
            return Assembly.Load(parts[1].Trim()).GetManifestResourceStream(parts[0].Trim());
        }
    }
}

namespace IBatisNet.DataMapper.SessionStore
{
    /// <summary>
    /// Keeps the open session of a mapper.
    /// </summary>
    public interface ISessionStore
    {
        SqlMapSession LocalSession { get; }

        void Store(SqlMapSession session);

        void Dispose();
    }

    /// <summary>
    /// Keeps a mapper's session per web request, or per thread outside a web request.
    /// </summary>
    public class HybridWebThreadSessionStore : ISessionStore
    {
        [ThreadStatic]
        private static Dictionary<string, SqlMapSession> threadSessions;

        private readonly string key;

        public HybridWebThreadSessionStore(string sqlMapperId)
        {
            this.key = "_IBATIS_LOCAL_SQLMAP_SESSION_" + sqlMapperId;
        }

        public SqlMapSession LocalSession
        {
            get
            {
                if (HttpContext.Current != null)
                {
                    return HttpContext.Current.Items[this.key] as SqlMapSession;
                }
                SqlMapSession session = null;
                return threadSessions != null && threadSessions.TryGetValue(this.key, out session) ? session : null;
            }
        }

        public void Store(SqlMapSession session)
        {
            if (HttpContext.Current != null)
            {
                HttpContext.Current.Items[this.key] = session;
            }
            else
            {
                (threadSessions ?? (threadSessions = new Dictionary<string, SqlMapSession>()))[this.key] = session;
            }
        }

        public void Dispose()
        {
            this.Store(null);
        }
    }
}
