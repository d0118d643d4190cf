// Stand-in for System.Data.OleDb (the Jet OleDb provider), which Mono does not have.
// Built into the site only off Windows; it hands the Jet SQL that the site sends on to
// SQLite through Mono.Data.Sqlite: "select top N" becomes "limit N", and the parameters
// ("?" or "@name") are bound by position, in the order they were added, as OleDb binds them,
// and a string longer than its parameter's size is cut to that size, as OleDb sends it.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// 数据库连接：Data Source 指向 SQLite 文件
    /// </summary>
    public class OleDbConnection : IDisposable
    {
        internal SqliteConnection Sqlite;

        public OleDbConnection(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            // Only Data Source is kept, with backslashes turned into slashes; Provider and every
            // other keyword are dropped, whereas OleDb hands them to the provider.
            Sqlite = new SqliteConnection("Data Source=" + builder["Data Source"].ToString().Replace('\\', '/'));
        }

        public ConnectionState State
        {
            get { return Sqlite.State; }
        }

        public void Open()
        {
            Sqlite.Open();
        }

        public void Close()
        {
            Sqlite.Close();
        }

        public void Dispose()
        {
            Sqlite.Dispose();
        }
    }

    /// <summary>
    /// 命令：把 Jet SQL 交给 SQLite
    /// </summary>
    public class OleDbCommand
    {
        private static readonly Regex Top = new Regex(@"^\s*select\s+top\s+(\d+)\s+(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex Marker = new Regex(@"'[^']*'|\?|@\w+");

        public string CommandText;
        /// <summary>
        /// Never read in this stub, so a stored-procedure or table-direct command still runs as
        /// plain SQL, unlike OleDb, which acts on CommandType.
        /// </summary>
        public CommandType CommandType;
        public OleDbParameterCollection Parameters = new OleDbParameterCollection();
        private OleDbConnection connection;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            this.connection = connection;
        }

        public OleDbDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        public OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            return new OleDbDataReader(ToSqlite().ExecuteReader(behavior));
        }

        public int ExecuteNonQuery()
        {
            return ToSqlite().ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            return ToSqlite().ExecuteScalar();
        }

        /// <summary>
        /// 转成 SQLite 命令
        /// </summary>
        internal SqliteCommand ToSqlite()
        {
            string sql = CommandText;
            Match top = Top.Match(sql);
            if (top.Success)
            {
                sql = "select " + top.Groups[2].Value + " limit " + top.Groups[1].Value;
            }
            sql = Marker.Replace(sql, m => m.Value.StartsWith("'") ? m.Value : "?");
            SqliteCommand cmd = new SqliteCommand(sql, connection.Sqlite);
            foreach (OleDbParameter p in Parameters)
            {
                SqliteParameter sp = new SqliteParameter();
                sp.Value = p.Value ?? DBNull.Value;
                if (p.Size > 0 && sp.Value is string && ((string)sp.Value).Length > p.Size)
                {
                    sp.Value = ((string)sp.Value).Substring(0, p.Size);
                }
                cmd.Parameters.Add(sp);
            }
            return cmd;
        }
    }

    public enum OleDbType
    {
        VarChar = 200
    }

    /// <summary>
    /// 参数：按加入的顺序绑定，名称不参与；给了长度的字符串，像 OleDb 一样截到该长度
    /// </summary>
    public class OleDbParameter
    {
        public object Value;
        internal int Size;

        /// <summary>
        /// The name and data type are ignored here; OleDb keeps them as ParameterName and
        /// OleDbType.
        /// </summary>
        public OleDbParameter(string name, OleDbType dataType, int size)
        {
            Size = size;
        }
    }

    public class OleDbParameterCollection : List<OleDbParameter>
    {
        public OleDbParameter AddWithValue(string parameterName, object value)
        {
            OleDbParameter p = new OleDbParameter(parameterName, OleDbType.VarChar, 0);
            p.Value = value;
            Add(p);
            return p;
        }
    }

    public class OleDbDataReader
    {
        private SqliteDataReader reader;

        internal OleDbDataReader(SqliteDataReader reader)
        {
            this.reader = reader;
        }

        public object this[string name]
        {
            get { return reader[name]; }
        }

        public object this[int i]
        {
            get { return reader[i]; }
        }

        public bool Read()
        {
            return reader.Read();
        }

        public void Close()
        {
            reader.Close();
        }
    }

    public class OleDbDataAdapter
    {
        public OleDbCommand SelectCommand;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            SelectCommand = new OleDbCommand(selectCommandText, selectConnection);
        }

        public int Fill(DataSet dataSet, int startRecord, int maxRecords, string srcTable)
        {
            using (SqliteDataAdapter adapter = new SqliteDataAdapter(SelectCommand.ToSqlite()))
            {
                return adapter.Fill(dataSet, startRecord, maxRecords, srcTable);
            }
        }
    }

    public class OleDbCommandBuilder : IDisposable
    {
        /// <summary>
        /// Ignores the connection and always uses brackets, while OleDb asks the connection's
        /// provider for its quote characters when none are set.
        /// </summary>
        public string QuoteIdentifier(string unquotedIdentifier, OleDbConnection connection)
        {
            return "[" + unquotedIdentifier.Replace("]", "]]") + "]";
        }

        public void Dispose()
        {
        }
    }
}
