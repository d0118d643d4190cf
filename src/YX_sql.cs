/*
 * Wraps one OleDb connection to a Jet database file, found at the web app root joined with the
 * YXPath app setting. None of the query methods open the connection, so callers must call Open
 * first. The reader methods leave the connection open for the caller to read and close. YX_ExecSql
 * and YX_Execint close it in finally, while Executesql leaves it open for further statements.
 */
using System;
using System.Linq;
using System.Web;
using System.Data;
using System.Data.OleDb;
using System.Configuration;

namespace DrabeTra
{
    public class YX_sql
    {



        public OleDbConnection con;

        public YX_sql()
        {
            // Reads HttpContext.Current to map the site root, so the object can only be built
            // during a web request.
            con = new OleDbConnection("Provider=Microsoft.Jet.OleDb.4.0;Data Source=" + HttpContext.Current.Server.MapPath("~") + "\\" + ConfigurationSettings.AppSettings["YXPath"]);
        }

        //打开数据库联接
        public void Open()
        {
            // Opens only from Closed, so calling Open again on an open connection does nothing
            // instead of throwing.
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
        }

        //关闭数据库
        public void Close()
        {
            if (con.State == ConnectionState.Open)
            {
                con.Close();
            }
        }

        public void Dispose()
        {
            if (con != null)
            {
                con.Dispose();
                // Setting the field to null makes a second Dispose call do nothing.
                con = null;
            }
        }



        public OleDbDataReader Re_dr(int ID, string tab)
        {

            string sql;
            string table;
            using (OleDbCommandBuilder builder = new OleDbCommandBuilder())
            {
                table = builder.QuoteIdentifier(tab, con);
            }
            sql = "select * from " + table + " where YX_ID=?";
            OleDbCommand mycommand = new OleDbCommand(sql, con);
            // OleDb binds parameters by position, so the name is not used and the value fills the
            // single ? placeholder.
            mycommand.Parameters.AddWithValue("@YX_ID", ID);
            OleDbDataReader myreader;
            // The reader still uses con, so the caller must finish reading before calling Close.
            myreader = mycommand.ExecuteReader();
            return myreader;

        }
        public OleDbDataReader Re_dr(string sql)
        {

            OleDbCommand mycommand = new OleDbCommand(sql, con);
            OleDbDataReader myreader;
            myreader = mycommand.ExecuteReader();
            return myreader;

        }

        //执行数据库操作,并关闭数据库
        public void YX_ExecSql(string sql)
        {
            try
            {
                OleDbCommand cmd = new OleDbCommand(sql, con);
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {

                // The original exception is discarded, so callers get only this generic message.
                throw new Exception("执行数据库操作错误");
            }
            finally
            {
                // Closes even when the statement fails, so each call needs a fresh Open.
                Close(); 
            }
        }

        //执行数据库操作,不关闭数据库
        public void Executesql(string sql)
        {
            try
            {
                OleDbCommand cmd = new OleDbCommand(sql, con);
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {

                throw new Exception("执行数据库操作错误");
            }
        }

        //执行数据库操作,返回一个int类型的数据
        public int YX_Execint(string sql)
        {


            int re = 0;
            try
            {

                OleDbCommand cmd = new OleDbCommand(sql, con);
                // ExecuteScalar gives the first column of the first row. When there are no rows it
                // gives null, which converts to 0.
                re = Convert.ToInt32(cmd.ExecuteScalar());
            }
            catch (Exception e)
            {

                throw new Exception("执行数据库操作错误");
            }
            finally
            {

                Close(); 
            }

            return re;
        }
    }
}
