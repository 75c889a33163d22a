/*
 * Queries on the client's local database. GetService returns the query service for the
 * connection named "IFPS" in the program's configuration; GetQueryModel starts a one-value query
 * on it (table, field, equality conditions, row limit), which FindObject runs with its values as
 * parameters. Without that connection there is no local database and FindObject finds nothing.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;

namespace Core
{
    public class IFPSConfigHelper
    {
        public IFormatProvider GetService()
        {
            return new QueryService(ConfigurationManager.ConnectionStrings["IFPS"]);
        }
    }

    public class QueryService : IFormatProvider
    {
        public QueryService(ConnectionStringSettings connection)
        {
            Connection = connection;
        }

        public ConnectionStringSettings Connection { get; }

        public object GetFormat(Type formatType)
        {
            return formatType == typeof(QueryService) ? this : null;
        }
    }

    public static class QueryServiceExtensions
    {
        public static QueryModel<T> GetQueryModel<T>(this IFormatProvider provider)
        {
            return new QueryModel<T>(provider?.GetFormat(typeof(QueryService)) as QueryService);
        }
    }

    /// <typeparam name="T">model of the table's rows</typeparam>
    public class QueryModel<T>
    {
        private readonly QueryService service;
        private readonly List<KeyValuePair<string, object>> conditions = new List<KeyValuePair<string, object>>();
        private string table = typeof(T).Name;
        private string field = "*";
        private int limit;

        public QueryModel(QueryService service)
        {
            this.service = service;
        }

        public QueryModel<T> Table(string name)
        {
            table = name;
            return this;
        }

        public QueryModel<T> Field(string expression)
        {
            field = expression;
            return this;
        }

        public QueryModel<T> WhereEquals(string column, object value)
        {
            conditions.Add(new KeyValuePair<string, object>(column, value));
            return this;
        }

        public QueryModel<T> Limit(int count)
        {
            limit = count;
            return this;
        }

        /// <summary>
        /// The first column of the first row as text, or null when there is no local database or
        /// no row.
        /// </summary>
        public string FindObject()
        {
            var settings = service?.Connection;
            if (settings == null || string.IsNullOrEmpty(settings.ProviderName))
                return null;
            var factory = DbProviderFactories.GetFactory(settings.ProviderName);
            using (var connection = factory.CreateConnection())
            using (var command = connection.CreateCommand())
            {
                connection.ConnectionString = settings.ConnectionString;
                var where = new List<string>();
                for (int i = 0; i < conditions.Count; i++)
                {
                    var p = command.CreateParameter();
                    p.ParameterName = "@p" + i;
                    p.Value = conditions[i].Value ?? DBNull.Value;
                    command.Parameters.Add(p);
                    where.Add(conditions[i].Key + " = @p" + i);
                }
                command.CommandText = "SELECT " + field + " FROM " + table
                    + (where.Count > 0 ? " WHERE " + string.Join(" AND ", where) : "")
                    + (limit > 0 ? " LIMIT " + limit : "");
                connection.Open();
                var value = command.ExecuteScalar();
                return value == null || value == DBNull.Value ? null : value.ToString();
            }
        }
    }
}
