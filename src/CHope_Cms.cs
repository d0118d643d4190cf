/*
 * Builds the HTML fragments of a shop-and-news site from an OLE DB database and splices them into
 * page templates. The constructor loads the site settings row into the public Hope_ fields.
 * ReplaceHtmlTag expands {#Type*args#} tags by calling the matching Hope_ renderer. GetStaticTag
 * fills {$...$} placeholders from stored snippets, session state and those settings, and
 * GetUserTag expands {$Hope_User_...$} tags. Most renderers open the one Exsql connection object,
 * read through a data reader or a DataSet page, concatenate markup and close it again before
 * returning. Paged lists take their offset from the startnum query value and append navigation
 * built by Pager, Pager1 or Pager2.
 */
using System;
using System.Web;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Data.OleDb;
using System.IO;
using Ganss.Xss;


namespace DrabeTra
{
    public class CHope_Cms
    {
        /// <summary>
        /// 标题
        /// </summary>
        public string Hope_Title;
        /// <summary>
        /// 邮箱
        /// </summary>
        public string Hope_Email;
        /// <summary>
        /// 网站地址
        /// </summary>
        public string Hope_SitUrl;
        /// <summary>
        /// 关键字
        /// </summary>
        public string Hope_KeysWord;
        /// <summary>
        /// 网站简介
        /// </summary>
        public string Hope_SiteExc;
        /// <summary>
        /// 邮编
        /// </summary>
        public string Hope_Post;
        /// <summary>
        /// 电话
        /// </summary>
        public string Hope_Tel;
        /// <summary>
        /// 地址
        /// </summary>
        public string Hope_Addr;
        /// <summary>
        /// 传真
        /// </summary>
        public string Hope_Code;
        /// <summary>
        /// 手机
        /// </summary>
        public string Hope_Moble;
        /// <summary>
        /// 版权
        /// </summary>
        public string Hope_Copyright;
        /// <summary>
        /// 类别ID
        /// </summary>
        private int ClassID;
        /// <summary>
        /// 连接数据
        /// </summary>
        private YX_sql Exsql = new YX_sql();
        /// <summary>
        /// 清理留言内容的HTML
        /// </summary>
        private static readonly HtmlSanitizer Sanitizer = new HtmlSanitizer();
        /// <summary>
        /// 构造方法
        /// </summary>
        public CHope_Cms()
        {
            // Loads the site settings once per instance from YX_WebInfo; GetStaticTag later
            // substitutes these public fields into templates. If the table has no rows the fields
            // stay null. A read error is swallowed by the empty catch, leaving whichever fields
            // were assigned before the failure.
            Exsql.Open();
            string sql = "select * from YX_WebInfo";
            OleDbDataReader sdr = Exsql.Re_dr(sql);
            try
            {
                // Only the first row is read; any further rows in YX_WebInfo are ignored.
                if (sdr.Read())
                {
                    Hope_Title = sdr["YX_WebName"].ToString();
                    Hope_SitUrl = sdr["YX_WebUrl"].ToString();
                    Hope_KeysWord = sdr["YX_Key"].ToString();
                    Hope_SiteExc = sdr["YX_Ex"].ToString();
                    Hope_Post = sdr["YX_Post"].ToString();
                    Hope_Tel = sdr["YX_Tel"].ToString();
                    Hope_Addr = sdr["YX_Addr"].ToString();
                    Hope_Email = sdr["YX_Email"].ToString();
                    // The YX_Fac column fills Hope_Code, which GetStaticTag puts in place of
                    // {$Hope_Code$}.
                    Hope_Code = sdr["YX_Fac"].ToString();
                    Hope_Moble = sdr["YX_Moble"].ToString();
                    Hope_Copyright = sdr["YX_Copy"].ToString();
                }
            }
            catch
            { }
            finally
            {
                // Closing both the reader and the connection in finally leaves Exsql closed for
                // the next method, which opens it again itself.
                sdr.Close();
                Exsql.Close();
            }

        }

        /// <summary>
        /// 最新新闻
        /// </summary>
        /// <param name="col">列数</param>
        /// <param name="row">行数</param>
        /// <param name="tnum">截取的字数</param>
        /// <param name="cla">类别</param>
        /// <param name="s1">热点</param>
        /// <param name="s2">最新推荐</param>
        public string Hope_News(int col, int row, int tnum, int cla, int s1, int s2)
        {
            string sql = "";
            string str = "\n<TABLE cellSpacing=\"0\" cellPadding=\"0\" width=\"100%\" border=\"0\">";
            string bz = "";

            // The row limit is col times row; for example col 2 and row 5 give TOP 10. Only
            // approved items, those with YX_NewsSH=1, are eligible.
            int startnum = col * row;
            sql = "select Top " + startnum + " * from YX_News where YX_NewsSH=1";
            // A cla of 0 means every category; any other value is appended as a numeric category
            // filter.
            if (cla != 0)
            {
                sql += " and YX_NewsClass=" + cla;
            }
            // With s1 0 the list is newest first by YX_Addtime, then YX_ID. With s1 1 only items
            // with YX_Stat3=1 are kept, in the same order. Any other value adds neither a filter
            // nor an ORDER BY, so the database decides which rows TOP returns.
            switch (s1)
            {
                case 0:
                    sql += " order by YX_Addtime desc,YX_ID desc";
                    break;
                case 1:
                    sql += " and YX_Stat3=1 order by YX_Addtime desc,YX_ID desc";
                    break;
                
            }
            // One badge is chosen here and appended after every title in the list: 0 gives none, 1
            // the red 推荐 label, and any other value the red 最新 label.
            if(s2==0)
            {
                bz="";
            }
            else if (s2==1)
            {
                bz = "<span style=color:red>推荐</span>";
            }
            else
            {
                bz = " <span style=color:red>最新</span>";
            }
            Exsql.Open();
            OleDbDataReader sdr = Exsql.Re_dr(sql);
            try
            {
                while (sdr.Read())
                {
                    // Each item becomes two table rows: the linked title and a one-pixel divider
                    // image. The full title goes into the title attribute. The visible text is cut
                    // to tnum characters by newstr and then trimmed.
                    str = str + "<TR><TD height=25 align=left><IMG height=15 src=\"images/go.gif\" width=15 ><A title=\"" + sdr["YX_NewsTitle"].ToString() + "\"  style=\"COLOR: #444444; TEXT-DECORATION: none\"";
                    str = str + "href=\"YX_ShowNews.aspx?YX_ID=" + sdr["YX_ID"].ToString() + "\">";
                    str = str + newstr(sdr["YX_NewsTitle"].ToString(), tnum).Trim() + bz + "</A></TD></TR>\n ";
                    str += "<TR><TD class=td_margin1 height=1><IMG height=1 src=\"images/x.gif\" width=100%></TD></TR>\n";
                }
                // The closing banner row and </TABLE> are appended inside try, so if reading fails
                // part-way the table is returned without them.
                str += "<TR><TD valign=top><IMG height=\"14\" alt=\"\" src=\"images/banner_16.jpg\"  width=\"100%\"></TD></TR></TABLE>\n";


            }
            catch
            { }
            finally
            {
                sdr.Close();
                Exsql.Close();
            }


            // On a query error the partial markup built so far is returned, because the catch
            // above is empty.
            return str;
        }

        /// <summary>
        /// 新闻分页
        /// </summary>
        /// <param name="row">行数</param>
        /// <param name="tnum">新闻标题长度</param>
        /// <param name="s1">热点</param>
        /// <param name="s2">推荐</param>
        /// <param name="wh">参数</param>
        public string Hope_PageNews(int row, int tnum, int s1, int s2,string wh)
        {
            // The page offset is the zero-based row index taken from the startnum query value. A
            // non-numeric value makes Convert.ToInt32 throw before any query runs.
            int startnum = 0;
            if (HttpContext.Current.Request.QueryString["startnum"] != null)
            {
                startnum = Convert.ToInt32(HttpContext.Current.Request.QueryString["startnum"].ToString());
            }
            int pernum = row;

            Exsql.Open();
            string sql = "";
            string str = "";
            StringBuilder Stemp = new StringBuilder();
            // The ClassID field, set through _ClassID, only decides whether to filter by category.
            // The category number itself is read from the request value named by wh and converted
            // with Convert.ToInt32, so that value must be numeric.
            if (ClassID == 0)
            {
                sql = "select * from YX_News where YX_NewsSH=1 ";
            }
            else
            {
                sql = "select * from YX_News where YX_NewsSH=1 and YX_NewsClass=" + Convert.ToInt32(HttpContext.Current.Request[wh]);
            }
            // Ordering and the YX_Stat3 filter follow the same s1 codes as Hope_News; values other
            // than 0 and 1 add nothing.
            switch (s1)
            {
                case 0:
                    sql += " order by YX_Addtime desc,YX_ID desc";
                    break;
                case 1:
                    sql += " and YX_Stat3=1 order by YX_Addtime desc,YX_ID desc";
                    break;               
            }
            if(s2==0)
            {
                str="";
            }
            else if(s2==1)
            {
                str="<span style=color:red>推荐</span>";
            }
            else
            {
                str=" <span style=color:red>最新</span>";
            }
            // Fill executes the whole query, reads and discards the first startnum rows, and keeps
            // at most pernum rows in the table named table. A negative startnum makes Fill throw.
            DataSet ds = new DataSet();
            OleDbDataAdapter sda = new OleDbDataAdapter(sql, Exsql.con);
            sda.Fill(ds, startnum, pernum, "table");
            foreach (System.Data.DataRow dr in ds.Tables["table"].Rows)
            {
                // Each row shows the id, a {$News_UrlName$} placeholder, the linked title with its
                // red flags and the add time. The {$Hope_SitUrl$} in the link is left for
                // GetStaticTag to fill in.
                str += "<tr height='25px' bgcolor='#F5F5F5' onMouseOver=this.style.backgroundColor='#EDEBEF' onMouseOut=this.style.backgroundColor='#F6F6F6' style='background-color:#F6F6F6;height:25px;cursor:hand'>";
                str = str + "<td align='center'>" + dr["YX_ID"].ToString() + "</td>  ";
                str += "<td align='center'>{$News_UrlName$}</td>";
                str += "<td align=center' style='width:70%'><a href='{$Hope_SitUrl$}YX_ShowNews.aspx?YX_ID=" + dr["YX_ID"].ToString() + "'" + dr["YX_ID"].ToString() + ">" + dr["YX_NewsTitle"].ToString() + "</a>";
                // Ret_stat emits a red label only when its flag column equals 1, so a row can show
                // any combination of 热点, 置顶 and 推荐. Convert.ToInt16 requires each flag column to
                // hold a number.
                str = str + Ret_stat(Convert.ToInt16(dr["YX_Stat1"].ToString()), "热点") + Ret_stat(Convert.ToInt16(dr["YX_Stat2"].ToString()), "置顶") + Ret_stat(Convert.ToInt16(dr["YX_Stat3"].ToString()), "推荐");
                str = str + "</td><td align='center'>" + dr["YX_Addtime"].ToString() + "</td> </tr>\n";
            }

            // The total for the pager is counted with a separate query on the same connection,
            // using the same approval and category conditions.
            int count = 0;
            string sql1 = "select Count(*) from YX_News";
            if (ClassID == 0)
            {
                sql1 = "select Count(*) from YX_News where YX_NewsSH=1 ";
            }
            else
            {
                sql1 = "select Count(*) from YX_News where YX_NewsSH=1 and YX_NewsClass=" + Convert.ToInt32(HttpContext.Current.Request[wh]);
            }
            OleDbCommand cmd = new OleDbCommand(sql1, Exsql.con);
            count = Convert.ToInt32(cmd.ExecuteScalar());
            // These two clamps run after Fill, so they change only the offset handed to Pager, not
            // which rows were loaded. For count 23 and pernum 10, a startnum of 50 becomes 23-10-1
            // = 12; any startnum below pernum, such as 5, becomes 0.
            if (startnum > count - 1)
            {
                startnum = count - pernum - 1;
            }
            if (startnum - pernum < 0)
            {
                startnum = 0;
            }
            // Pager's links carry the parameter named wh with its current request value, so moving
            // to another page keeps the same category.
            str += Pager(startnum, count, row, wh);
            Exsql.Close();

            return str;

        }

        /// <summary>
        /// 产品分页系统
        /// </summary>
        /// <param name="col">列</param>
        /// <param name="row">行</param>
        /// <param name="tnum">标题截取字数</param>
        /// <param name="s1">状态1（热点）</param>
        /// <param name="wh">参数</param>
        public string Hope_PagePro(int col, int row, int tnum, int s1,string wh)
        {
            // The category comes from the ClassID request value, 0 when absent, and the offset
            // from the startnum query value; both go through Convert.ToInt32 and must be numeric.
            int id = 0;
            if(HttpContext.Current.Request["ClassID"]!=null)
            {
                id=Convert.ToInt32(HttpContext.Current.Request["ClassID"].ToString());
            }
            int startnum = 0;
            if (HttpContext.Current.Request.QueryString["startnum"] != null)
            {
                startnum = Convert.ToInt32(HttpContext.Current.Request.QueryString["startnum"].ToString());
            }
            // One page holds col times row products; for example 4 by 3 gives 12.
            int pernum = col * row;
            Exsql.Open();
            string sql = "";
            StringBuilder Stemp = new StringBuilder();
            Stemp.Append("<TABLE cellSpacing=0 cellPadding=0 width='90%' border='0' style='b' class='tab01'> <TBODY> <TR> ");

            if (id == 0)
            {
                sql = "select * from YX_Product where YX_Veri=1 ";
            }
            else
            {
                sql = "select * from YX_Product where YX_Veri=1 and YX_Class=" + id;
            }
            // s1 adds one flag filter: 1 for YX_Tj, 2 for YX_TPrice, 3 for YX_Sm; 0 and any other
            // value leave the query unchanged. The count query below repeats the same switch so
            // the pager total matches the listed rows.
            switch (s1)
            {
                case 0:
                    sql = sql;
                    break;
                case 1:
                    sql += " and YX_Tj=1";
                    break;
                case 2:
                    sql += " and YX_TPrice=1";
                    break;
                case 3:
                    sql += " and YX_Sm=1";
                    break;
                
            }
            DataSet ds = new DataSet();
            OleDbDataAdapter sda = new OleDbDataAdapter(sql, Exsql.con);
            sda.Fill(ds, startnum, pernum, "table");

            // num starts at 1 and rises once per product. num % col == 0 appends <TR> after every
            // col-th card, and num still being 1 after the loop means the page was empty.
            int num = 1;
            foreach (System.Data.DataRow dr in ds.Tables["table"].Rows)
            {
                Stemp.Append(" <TD width=100% align=center><TABLE  style='BORDER-LEFT-COLOR: #ffffff; BORDER-BOTTOM-COLOR: #ffffff; BORDER-TOP-STYLE: solid; BORDER-TOP-COLOR: #ffffff; BORDER-RIGHT-STYLE: solid; BORDER-LEFT-STYLE: solid; BORDER-RIGHT-COLOR: #ffffff; BORDER-BOTTOM-STYLE: solid'   cellSpacing=0 bgColor=#ffffff border=0>  <TBODY>   <TR><TD bgColor=#ffffff>");
                Stemp.Append(" <a href='ShowProduct.aspx?YX_MID=" + dr["YX_ID"].ToString() + "'>");
                Stemp.Append(" <IMG height=120 src='" + dr["YX_Spic"].ToString() + "' alt='" + dr["YX_Spic"].ToString() + "' width=120 border=0></a>");
                Stemp.Append("</TD></TR>  <TR><TD align=center bgColor=#ffffff> <TABLE cellPadding=0 width='94%' border=0 align='center'><TBODY><TR> <TD align=center>");
                Stemp.Append("<a href='ShowProduct.aspx?YX_MID=" + dr["YX_ID"].ToString() + "'>" + newstr(dr["YX_ProductName"].ToString(), tnum) + "</a>\n " +
                " </TD></TR> <TR>\n<TD class='DZ'>");
                // The market price is rounded to one decimal by C1Round and followed by the stored
                // unit text from YX_ProDw.
                Stemp.Append(" &nbsp;市价:" + C1Round(Convert.ToDouble(dr["YX_ProPrice"].ToString()), 1) + dr["YX_ProDw"].ToString());//市场价
                // The shop price applies the discount parsed from YX_ProDZ through propic. For a
                // price of 200 and a YX_ProDZ starting with 8.5, propic gives 8.5 * 200 * 0.1 =
                // 170, and C1Round keeps 170.
                Stemp.Append("</TD></TR><TR><TD>&nbsp;商城价:￥" + C1Round(propic(ParseDiscount(dr["YX_ProDZ"].ToString()), Convert.ToDouble(dr["YX_ProPrice"])), 1) + dr["YX_ProDw"].ToString() + " </TD></TR>");//商城价
                Stemp.Append("<TR><TD>&nbsp;打折:" + ParseDiscount(dr["YX_ProDZ"].ToString()) + "折</TD></TR>");//打折
                Stemp.Append("<TR><TD>&nbsp;<IMG height=16 src='images/buy.gif' width=16 border=0><a href=Basket.aspx?YX_ID=" + dr["YX_ID"].ToString() + "> 购买</a> ");
                Stemp.Append(" <IMG height=16 src='images/fav.gif'  width=16 border=0> <a href=ShowProduct.aspx?YX_MID=" + dr["YX_ID"].ToString() + "> 详细 </a></TD></TR></TBODY></TABLE></TD></TR></TBODY></TABLE></TD>");
                if (num % col == 0)
                {
                    Stemp.Append("<TR>");
                }
                num++;
            }
            Stemp.Append("</TBODY></TABLE>");
            // With no rows a not-found message and a back link are appended, and further down the
            // pager is skipped.
            if (num == 1)
            {
                Stemp.Append("<br><font color=red>无相关产品！</font>&nbsp;&nbsp;<a href='#' onclick='javascript:history.back(-1)'>返回 </a><br>");
            }

            int count = 0;
            string sql1 = "select Count(*) from YX_Product";
            if (id == 0)
            {
                sql1 = "select Count(*) from YX_Product where YX_Veri=1 ";
            }
            else
            {
                sql1 = "select Count(*) from YX_Product where YX_Veri=1 and YX_Class=" + id;
            }
            switch (s1)
            {
                case 0:
                    sql1 = sql1;
                    break;
                case 1:
                    sql1 += " and YX_Tj=1";
                    break;
                case 2:
                    sql1 += " and YX_TPrice=1";
                    break;
                case 3:
                    sql1 += " and YX_Sm=1";
                    break;
                
            }
            OleDbCommand cmd = new OleDbCommand(sql1, Exsql.con);
            count = Convert.ToInt32(cmd.ExecuteScalar());
            // The same clamps as in Hope_PageNews, applied after Fill, so they only change the
            // offset passed to Pager.
            if (startnum > count - 1)
            {
                startnum = count - pernum - 1;
            }
            if (startnum - pernum < 0)
            {
                startnum = 0;
            }
            if (num != 1)
            {
                // Pager receives pernum, the full page size col*row, and the wh parameter name for
                // its links.
                Stemp.Append(Pager(startnum, count, pernum, wh));
            }

            Exsql.Close();
            return Stemp.ToString();
        }

        /// <summary>
        /// 产品类别
        /// </summary>
        /// <param name="BColnum">大类别的列数</param>
        /// <param name="SColnum">小类别的列数</param>
        public string Hope_ProClassList(int BColnum,int SColnum)
        {
            // Top-level categories are those with YX_ParentID 0, ordered by YX_OrderID and then
            // YX_ID.
            string sql = "select * from YX_ProductClass where YX_ParentID=0 order by YX_OrderID,YX_ID asc";
            string sql1 = "";
            StringBuilder Stemp = new StringBuilder();
            Stemp.Append(@"
<TABLE cellSpacing=0 borderColorDark=#ffffff cellPadding=0 
                  width='100%'>
                    <TBODY>
                    <TR>
                      <TD vAlign=top align=left >
                        <TABLE height=23 cellSpacing=0 cellPadding=0 
                        width='100%' border=0>
                          <TBODY>
                          <TR>
                           
");
            Exsql.Open();
            OleDbDataReader sdr = Exsql.Re_dr(sql);
            try
            {
                // num starts at 0, so num % BColnum is 0 for the first category. With BColnum 2 a
                // <TR> follows categories 1, 3, 5 and so on.
                int num = 0;
                while (sdr.Read())
                {
                    Stemp.Append(@"

  <TD><TABLE cellSpacing=0 cellPadding=2 
                                align=center border=0 style='width: 101%'>
                                <TBODY>
                                <TR>
                                <TD style='FONT-SIZE: 12px' width='17%' 
                                height=24>
                                <DIV align=center><IMG height=15 
                                src='images/btn_on.gif' width=15 
                                border=0></DIV></TD>");
                    Stemp.Append("<TD style='FONT-SIZE: 12px; width: 100%;' height=27><DIV align=left><a href='{$Hope_SitUrl$}Productlist_1.aspx?ClassId=" + sdr["YX_ID"].ToString() + "'><span style='font-size:14px; color:#000000'><b>");

                    Stemp.Append(sdr["YX_ClassName"].ToString() + "</b></span></a></DIV></TD></TR><TR ><TD style='FONT-SIZE: 12px' width='100%' height=24 colspan='2'> ");

                    // For each top category a second reader lists its children on the same
                    // connection while the outer reader is still open. The parent id goes through
                    // Convert.ToInt16, so it must fit a 16-bit integer.
                    sql1 = "select * from YX_ProductClass where YX_ParentID=" + Convert.ToInt16(sdr["YX_ID"]) + " order by YX_OrderID,YX_ID asc ";
                    OleDbDataReader sdr1 = Exsql.Re_dr(sql1);
                    int n = 1;

                    string str = "";
                    while (sdr1.Read())
                    {
                        str += "&nbsp;&nbsp;<a href='{$Hope_SitUrl$}Productlist_1.aspx?ClassId=" + sdr1["YX_ID"].ToString() + "' >" + sdr1["YX_ClassName"].ToString() + "</a>&nbsp;&nbsp; |&nbsp;";
                        // n starts at 1, so a <br> follows every SColnum-th child; with SColnum 3
                        // breaks come after children 3, 6 and 9.
                        if (n % SColnum == 0)
                        {
                            str +="<br>";
                        }
                        n++;
                    }
                    // The child reader is closed before the outer loop advances, so at most one
                    // nested reader is open at a time.
                    sdr1.Close();
                    Stemp.Append(str);


                    Stemp.Append(@"</td>
                                </TR>
                                </TBODY>     
                                </TABLE> </TD>
");

                    if (num % BColnum == 0)
                    {
                        Stemp.Append("<TR>");
                    }
                    num++;
                }

                // The closing tags are inside try; on a read error the returned markup stops
                // wherever the loop had reached.
                Stemp.Append("</TBODY></TABLE></TD></TR></TBODY></TABLE>");

            }
            catch
            { }
            finally
            {
                sdr.Close();
                Exsql.Close();
            }

            return Stemp.ToString();
        }

        /// <summary>
        /// 新闻类别
        /// </summary>
        /// <param name="BColnum">大类别列数</param>
        /// <param name="SColnum">小类别的列数</param>
        public string Hope_NewsClassList(int BColnum,int SColnum)
        {
                // Same layout and column rules as Hope_ProClassList, but over YX_NewsClass, and
                // every link points to Show_ModeNews.aspx with the class id.
                string sql = "select * from YX_NewsClass where YX_ParentID=0 order by YX_OrderID,YX_ID asc";
            string sql1 = "";
            StringBuilder Stemp = new StringBuilder();
            Stemp.Append(@"
<TABLE cellSpacing=0 borderColorDark=#ffffff cellPadding=0 
                  width='100%' 
>
                    <TBODY>
                    <TR>
                      <TD vAlign=top align=left >
                        <TABLE height=23 cellSpacing=0 cellPadding=0 
                        width='100%' border=0>
                          <TBODY>
                          <TR>
                           
");
            Exsql.Open();
            OleDbDataReader sdr = Exsql.Re_dr(sql);
            try
            {
                int num = 0;
                while (sdr.Read())
                {
                    Stemp.Append(@"

  <TD><TABLE cellSpacing=0 cellPadding=2 
                                align=center border=0 style='width: 101%'>
                                <TBODY>
                                <TR>
                                <TD style='FONT-SIZE: 12px' width='17%' 
                                height=24>
                                <DIV align=center><IMG height=15 
                                src='images/btn_on.gif' width=15 
                                border=0></DIV></TD>");
                    Stemp.Append("<TD style='FONT-SIZE: 12px; width: 100%;' height=27><DIV align=left><a href='{$Hope_SitUrl$}Show_ModeNews.aspx?ClassId=" + sdr["YX_ID"].ToString() + "'><span style='font-size:14px; color:#000000'><b>");

                    Stemp.Append(sdr["YX_ClassName"].ToString() + "</b></span></a></DIV></TD></TR><TR ><TD style='FONT-SIZE: 12px' width='100%' colspan='2'> ");

                    // Children are read with a second reader while the outer one is open; the
                    // parent id must fit Convert.ToInt16.
                    sql1 = "select * from YX_NewsClass where YX_ParentID=" + Convert.ToInt16(sdr["YX_ID"]) + " order by YX_OrderID,YX_ID asc ";
                    OleDbDataReader sdr1 = Exsql.Re_dr(sql1);
                    int n = 1;

                    string str = "";
                    while (sdr1.Read())
                    {
                        str += "&nbsp;&nbsp;<a href='{$Hope_SitUrl$}Show_ModeNews.aspx?ClassId=" + sdr1["YX_ID"].ToString() + "' >" + sdr1["YX_ClassName"].ToString() + "</a>&nbsp;&nbsp; |&nbsp;";
                        if (n % SColnum == 0)
                        {
                            str +="<br>";
                        }
                        n++;
                    }
                    sdr1.Close();
                    Stemp.Append(str);


                    Stemp.Append(@"</td>
                                </TR>
                                </TBODY>     
                                </TABLE> </TD>
");

                    // As in Hope_ProClassList, num starts at 0, so the first <TR> follows the
                    // first category.
                    if (num % BColnum == 0)
                    {
                        Stemp.Append("<TR>");
                    }
                    num++;
                }

                Stemp.Append("</TBODY></TABLE></TD></TR></TBODY></TABLE>");

            }
            catch
            { }
            finally
            {
                sdr.Close();
                Exsql.Close();
            }

            return Stemp.ToString();
        }

        /// <summary>
        /// 易购购物车
        /// </summary>
        /// <param name="col">列数</param>
        /// <param name="row">行数</param>
        /// <param name="fontnum">截取的字数</param>
        public string Hope_ShowPro(int col,int row,int fontnum)
        {
            StringBuilder Stemp = new StringBuilder();
            string str = "";
            string sql1 = "";
            HttpCookie priceCookie;
            try
            {
                // The showpro cookie holds the comma-separated product ids to display. When it is
                // missing, a new cookie with value 0 is added to the response, so the browser
                // receives it, and to the request collection, so later reads in this request find
                // it.
                if (HttpContext.Current.Request.Cookies["showpro"] == null)
                {
                    priceCookie = new HttpCookie("showpro");
                    priceCookie.Value = "0";
                    HttpContext.Current.Response.Cookies.Add(priceCookie);
                    HttpContext.Current.Request.Cookies.Add(priceCookie);
                   sql1 = "0";
                }
                else
                {
                    sql1 = HttpContext.Current.Request.Cookies["showpro"].Value;
                }
            }
            catch
            { }
            // The last character is cut off and the rest compared with a full-width comma. Only
            // when what remains is exactly that comma is the shortened string kept; otherwise the
            // full cookie value is read again.
            int xy = sql1.Length - 1;
            sql1 = sql1.Substring(0, xy);
            if (sql1 == "，")
            {
                sql1 = sql1.Substring(0, xy);
            }
            else
            {
                sql1 = HttpContext.Current.Request.Cookies["showpro"].Value; 
            }
            Exsql.Open();
            int startnum=0;
            startnum=col*row;
            // ToIdList keeps only the parts that parse as integers, so the IN list always holds
            // numbers and falls back to 0 when none parse. TOP col*row limits how many products
            // are shown.
            string sql = "select top " + startnum + " * from YX_Product where YX_ID in ("+ ToIdList(sql1) +")";
            OleDbDataReader sdr = Exsql.Re_dr(sql);
            try
            {
                Stemp.Append(@"
<TABLE cellPadding=2 width='100%' border=0>
                          <TBODY>
                          <TR>
                          
                               
");
                // num counts cards from 1, and a <TR> is appended after every col-th card.
                int num = 1;
                while (sdr.Read())
                {
                    str = str + " <TD width=80> <TABLE cellSpacing=1 width=\"45%\" border=0>\n<TBODY><TR>\n<TD><a href=\"{$Hope_SitUrl$}ShowProduct.aspx?YX_MID=" + sdr["YX_ID"].ToString() + "\"><IMG ";
                    str += " style=\"BORDER-RIGHT: #c0c0c0 1px solid; BORDER-TOP: #c0c0c0 1px solid; BORDER-LEFT: #c0c0c0 1px solid; BORDER-BOTTOM: #c0c0c0 1px solid\" ";
                    // Image and link URLs are prefixed with {$Hope_SitUrl$}, which GetStaticTag
                    // resolves later.
                    str = str + " height=66 src=\"{$Hope_SitUrl$}" + sdr["YX_Spic"].ToString() + "\" width=80 border=1></a></TD></TR>\n";
                    str += "<TR> <TD><FONT color=#ff7916>【<a href=\"{$Hope_SitUrl$}ShowProduct.aspx?YX_MID=" + sdr["YX_ID"].ToString() + "\">" + newstr(sdr["YX_ProductName"].ToString(), fontnum) +
                    "</a>】</FONT></TD></TR></TBODY></TABLE> </TD>";
                    if (num % col == 0)
                    {
                        str += "<TR>";
                    }
                    num++;
                }
                Stemp.Append(str);

                Stemp.Append(@"
  </TBODY></TABLE>

");
            }
            catch
            { }
            finally
            {
                sdr.Close();
                Exsql.Close();
            }

            return Stemp.ToString();
        }

        /// <summary>
        /// 购物车分页
        /// </summary>
        /// <param name="col">列</param>
        /// <param name="row">行</param>
        /// <param name="fontnum">标题截取字数</param>
        public string Hope_PageShowPro(int col,int row,int fontnum)
        {
            StringBuilder Stemp = new StringBuilder();
            int startnum=0;
            int pernum=col*row;
            string str = "";
            // The offset comes from the startnum query value and must be numeric; the page size is
            // col times row.
            if (HttpContext.Current.Request.QueryString["startnum"] != null)
            {
                startnum = Convert.ToInt32(HttpContext.Current.Request.QueryString["startnum"].ToString());
            }
            Stemp.Append("<TABLE cellSpacing=0 cellPadding=0 width='90%' border='0' style='b' class='tab01'> <TBODY> <TR> ");
            string sql1 = "";
            HttpCookie priceCookie;
            try
            {
                // Cookie handling is the same as in Hope_ShowPro: a missing showpro cookie is
                // created with value 0 in both the response and the request.
                if (HttpContext.Current.Request.Cookies["showpro"] == null)
                {
                    priceCookie = new HttpCookie("showpro");
                    priceCookie.Value = "0";
                    HttpContext.Current.Response.Cookies.Add(priceCookie);
                    HttpContext.Current.Request.Cookies.Add(priceCookie);
                    sql1 = "0";
                }
                else
                {
                    sql1 = HttpContext.Current.Request.Cookies["showpro"].Value;
                }
            }
            catch
            { }
            int xy = sql1.Length - 1;
            sql1 = sql1.Substring(0, xy);
            if (sql1 == "，")
            {
                sql1 = sql1.Substring(0, xy);
            }
            else
            {
                sql1 = HttpContext.Current.Request.Cookies["showpro"].Value; 
            }
            Exsql.Open();
            // Unlike Hope_ShowPro there is no TOP here. Fill keeps pernum rows starting at
            // startnum. The count query below uses the same ToIdList filter, so the total and the
            // listed rows agree.
            string sql = "select * from YX_Product where YX_ID in (" + ToIdList(sql1) + ")";
            DataSet ds = new DataSet();
            OleDbDataAdapter sda = new OleDbDataAdapter(sql, Exsql.con);
            sda.Fill(ds, startnum, pernum, "table");
            int num = 1;
            foreach (System.Data.DataRow dr in ds.Tables["table"].Rows)
            {
                Stemp.Append(" <TD width=100% align=center><TABLE  style='BORDER-LEFT-COLOR: #ffffff; BORDER-BOTTOM-COLOR: #ffffff; BORDER-TOP-STYLE: solid; BORDER-TOP-COLOR: #ffffff; BORDER-RIGHT-STYLE: solid; BORDER-LEFT-STYLE: solid; BORDER-RIGHT-COLOR: #ffffff; BORDER-BOTTOM-STYLE: solid'   cellSpacing=0 bgColor=#ffffff border=0>  <TBODY>   <TR><TD bgColor=#ffffff>");
                Stemp.Append(" <a href='ShowProduct.aspx?YX_MID=" + dr["YX_ID"].ToString() + "'>");
                Stemp.Append(" <IMG height=120 src='" + dr["YX_Spic"].ToString() + "' alt='" + dr["YX_Spic"].ToString() + "' width=120 border=0></a>");
                Stemp.Append("</TD></TR>  <TR><TD align=center bgColor=#ffffff> <TABLE cellPadding=0 width='94%' border=0 align='center'><TBODY><TR> <TD align=center>");
                Stemp.Append("<a href='ShowProduct.aspx?YX_MID=" + dr["YX_ID"].ToString() + "'>" + newstr(dr["YX_ProductName"].ToString(), fontnum) + "</a>\n " +
                " </TD></TR> <TR>\n<TD class='DZ'>");
                Stemp.Append(" &nbsp;市价:" + C1Round(Convert.ToDouble(dr["YX_ProPrice"].ToString()), 1) + dr["YX_ProDw"].ToString());//市场价
                Stemp.Append("</TD></TR><TR><TD>&nbsp;商城价:￥" + C1Round(propic(ParseDiscount(dr["YX_ProDZ"].ToString()), Convert.ToDouble(dr["YX_ProPrice"])), 1) + dr["YX_ProDw"].ToString() + " </TD></TR>");//商城价
                Stemp.Append("<TR><TD>&nbsp;打折:" + ParseDiscount(dr["YX_ProDZ"].ToString()) + "折</TD></TR>");//打折
                Stemp.Append("<TR><TD>&nbsp;<IMG height=16 src='images/buy.gif' width=16 border=0><a href=Basket.aspx?YX_ID=" + dr["YX_ID"].ToString() + "> 购买</a> ");
                Stemp.Append(" <IMG height=16 src='images/fav.gif'  width=16 border=0> <a href=ShowProduct.aspx?YX_MID=" + dr["YX_ID"].ToString() + "> 详细 </a></TD></TR></TBODY></TABLE></TD></TR></TBODY></TABLE></TD>");
                // As in the other card grids, a <TR> is appended after every col-th card.
                if (num % col == 0)
                {
                    Stemp.Append("<TR>");
                }
                num++;
            }
            Stemp.Append("</TBODY></TABLE>");
            OleDbCommand cmd = new OleDbCommand("select Count(*) from YX_Product where YX_ID in (" + ToIdList(sql1) + ")", Exsql.con);
            int count = Convert.ToInt32(cmd.ExecuteScalar());
            if (startnum > count - 1)
            {
                startnum = count - pernum - 1;
            }
            if (startnum - pernum < 0)
            {
                startnum = 0;
            }
            if (num != 1)
            {
                // str is still empty at this point, so the query pair that Pager adds to each link
                // has an empty name.
                Stemp.Append(Pager(startnum, count, pernum, str));
            }

            Exsql.Close();
            return Stemp.ToString();
        }

        /// <summary>
        /// 投票
        /// </summary>
        public string Hope_Dc()
        {
            // The connection is opened before any markup is built. The form posts back to the same
            // page with flag=DC; this method only renders it.
            Exsql.Open();
            string sql="";
            string str = "";
            StringBuilder Stemp = new StringBuilder();
            Stemp.Append(@"<form action='?flag=DC' method=post name=form3 ><TABLE cellSpacing=2 cellPadding=2 width='100%' border=0>
                          <TBODY>
                          <TR>
                            <TD align=middle width='84%'><B>你认为网上购物的影响因素是? 
                            </B></TD></TR>
                       
                          <TR>
                            <TD vAlign=top width='84%'>");
            sql = "Select * from YX_Inves";
            OleDbDataReader sdr = Exsql.Re_dr(sql);
            try
            {
                while (sdr.Read())
                {
                    // Each YX_Inves row becomes one radio button in the group rad, with the row's
                    // YX_ID as its value, so the submitted rad value identifies the chosen option.
                    Stemp.Append("<input id='Rad' type='radio' name='rad' value='" + sdr["YX_ID"].ToString() + "' />" + sdr["YX_InvesName"].ToString() + "\n<br>");
                }
            
            }
            catch
            { }
            finally
            {
                sdr.Close();
                Exsql.Close();
            }

          
            Stemp.Append(@"</TD></TR>
                          <TR>
                            <TD align=middle width='84%' height=25>
                                <input name='bot1' type='image' src='{$Hope_SitUrl$}images/vote1.gif' >
                                
");
            // The view link opens votes.aspx in a 410 by 300 popup and returns false so the href
            // itself is not followed. {$Hope_SitUrl$} is left for GetStaticTag.
            str = " <A style=\"COLOR: #444444; TEXT-DECORATION: none\" onclick=\"javascript:window.open('{$Hope_SitUrl$}votes.aspx?stype=view&amp;id=','','width=410,height=300,toolbar=no, status=no, menubar=no, resizable=yes, scrollbars=yes');return false;\"  href=\"#\" target=_blank><IMG height=19 src=\"images/vote.gif\" width=59 border=0></A></TD></TR></TABLE></form>";
            Stemp.Append(str);

            return Stemp.ToString();
        }

        /// <summary>
        /// 列出产品
        /// </summary>
        /// <param name="col">列数</param>
        /// <param name="row">行数</param>
        /// <param name="fontnum">标题截取字数</param>
        /// <param name="id">类别</param>
        /// <param name="stat">状态</param>
        public string Hope_Pro(int col, int row, int fontnum, int id, int stat)
        {

            // Shows the first col times row approved products as cards, optionally limited to
            // category id. stat picks one flag using the same 1 to 3 codes as Hope_PagePro. No
            // paging is added.
            int startnum = col * row;
            string sql = "";
            StringBuilder Stemp = new StringBuilder();
            string str;
            Stemp.Append(@"
<TABLE cellSpacing=0 cellPadding=0 width='98%' border='0' style='b' class='tab01'>
                                <TBODY>                           
                                <TR>            
                               
");
            Exsql.Open();
            sql = "select Top " + startnum + " * From YX_Product where YX_Veri=1 ";
            if (id != 0)
            {
                sql += " and YX_Class=" + id;
            }
            switch (stat)
            {
                case 0:
                    sql = sql;
                    break;
                case 1:
                    sql += " and YX_Tj=1";
                    break;
                case 2:
                    sql += " and YX_TPrice=1";
                    break;
                case 3:
                    sql += " and YX_Sm=1";
                    break;
                
            }
            OleDbDataReader sdr = Exsql.Re_dr(sql);
            int num = 1;
            try
            {
                while (sdr.Read())
                {
                    
                    Stemp.Append(" <TD width=100%><TABLE  style='BORDER-LEFT-COLOR: #ffffff; BORDER-BOTTOM-COLOR: #ffffff; BORDER-TOP-STYLE: solid; BORDER-TOP-COLOR: #ffffff; BORDER-RIGHT-STYLE: solid; BORDER-LEFT-STYLE: solid; BORDER-RIGHT-COLOR: #ffffff; BORDER-BOTTOM-STYLE: solid'\r\n                                cellSpacing=0 bgColor=#ffffff border=0>\r\n\r\n                                <TBODY>\r\n                                <TR>\r\n                                <TD bgColor=#ffffff>");
                    Stemp.Append(" <a href='ShowProduct.aspx?YX_MID=" + sdr["YX_ID"].ToString() + "'>");
                    Stemp.Append(" <IMG height=120 src='" + sdr["YX_Spic"].ToString() + "' border='0' alt='" + sdr["YX_Spic"].ToString() + "' width=120 border=0></a>");
                    Stemp.Append("</TD></TR>\r\n                                <TR>\r\n                                <TD align=center bgColor=#ffffff>\r\n                                <TABLE cellPadding=0 width='94%' border=0 align='center'>\r\n                                <TBODY>\r\n                                <TR> <TD align=left>\r\n");
                    Stemp.Append("<a href='ShowProduct.aspx?YX_MID=" + sdr["YX_ID"].ToString() + "'>" + newstr(sdr["YX_ProductName"].ToString(), fontnum) + "</a>\n " +
                    " </TD></TR> <TR>\n<TD class='DZ'>");
                    Stemp.Append(" &nbsp;市价:" + C1Round(Convert.ToDouble(sdr["YX_ProPrice"].ToString()), 1) + sdr["YX_ProDw"].ToString());//市场价
                    Stemp.Append("</TD></TR><TR><TD>&nbsp;商城价:￥" + C1Round(propic(ParseDiscount(sdr["YX_ProDZ"].ToString()), Convert.ToDouble(sdr["YX_ProPrice"])), 1) + sdr["YX_ProDw"].ToString() + " </TD></TR>");//商城价
                    Stemp.Append("<TR><TD>&nbsp;打折:" + ParseDiscount(sdr["YX_ProDZ"].ToString()) + "折</TD></TR>");//打折
                    Stemp.Append("<TR><TD>&nbsp;<IMG height=16 src='images/buy.gif' width=16 border=0><a href=Basket.aspx?YX_ID=" + sdr["YX_ID"].ToString() + "> 购买</a> ");
                    Stemp.Append(" <IMG height=16 src='images/fav.gif'  width=16 border=0> <a href=ShowProduct.aspx?YX_MID=" + sdr["YX_ID"].ToString() + "> 详细 </a></TD></TR></TBODY></TABLE></TD></TR></TBODY></TABLE></TD>");
                    // A <TR> follows every col-th card; with col 4 and row 2 that is after cards 4
                    // and 8.
                    if (num % col == 0)
                    {
                        Stemp.Append("<TR>");
                    }
                    num++;
                }

            }
            catch
            { }
            finally
            {
                sdr.Close();
                Exsql.Close();
            }


            // These closing tags are outside try, so they are appended even when reading fails.
            Stemp.Append(@"</TD></TR></TBODY></TABLE>");
            return Stemp.ToString();

        }

        /// <summary>
        /// 截取字符串
        /// </summary>
        /// <param name="str">字符串</param>
        /// <param name="num">需要截取的字数</param>
        public static string newstr(string str, int num)
        {
            string newStr="";
            // Returns the first num characters, or str unchanged when it is shorter; 'ABCDEFG'
            // with 3 gives 'ABC'. num must not be negative and str must not be null, or Substring
            // or Length throws.
            if(str.Length<num)
            {
                newStr=str;
            }
            else
            {
                newStr = str.Substring(0,num);
            }
            return newStr;
        }

        /// <summary>
        /// 促销、特价等
        /// </summary>
        public string Hope_ProPH()
        {
            Exsql.Open();
            string sql="";
            string photo="";
            string proid="";
            string proname="";
            string proMtitle="";
            string proinfo="";
            int num;
            string td="";
            // The featured product is the single row with the highest YX_XSNum.
            sql = "select top 1 YX_XSNum,YX_ID,YX_ProductName,YX_ProCon,YX_Spic from YX_Product order by YX_XSNum desc";
            OleDbDataReader sdr = Exsql.Re_dr(sql);
            try
            {
                if (sdr.Read())
                {
                    // The blurb is the first 20 characters of YX_ProCon; '...' is appended even
                    // when the text is shorter than that.
                    num = sdr["YX_ProCon"].ToString().Length;
                    if (num > 20)
                    {
                        proMtitle = sdr["YX_ProCon"].ToString().Substring(0, 20) + "...";
                    }
                    else
                    {
                        proMtitle = sdr["YX_ProCon"].ToString().Substring(0, num) + "...";
                    }
                    photo = sdr["YX_Spic"].ToString();
                    proid = sdr["YX_ID"].ToString();
                    proname = sdr["YX_ProductName"].ToString();
                }
                // When no product was read, proid becomes 0 so the second query still has a number
                // to exclude.
                if (proid == "")
                {
                    proid = "0";
                }
            }
            catch
            { }
            finally
            {
                // Only the reader is closed here. The connection stays open for the second query
                // and is closed in the second finally.
                sdr.Close();
            }

            // Nine more products are listed, excluding the featured one, ordered by YX_ID first
            // and YX_XSNum second. proid goes through Convert.ToInt16, so it must fit a 16-bit
            // integer.
            string sql1 = "select top 9 YX_XSNum,YX_ID,YX_ProductName,YX_ProCon,YX_Spic from YX_Product where YX_ID<>"+Convert.ToInt16(proid)+" order by YX_ID,YX_XSNum desc";
            OleDbDataReader sdr1 = Exsql.Re_dr(sql1);
            try
            {
                while (sdr1.Read())
                {
                    td = td + "<TR><TD bgColor='#cccccc' colSpan='2' height=1></TD></TR>\n<TR>\n<TD onmouseover=\"this.style.backgroundColor='#EDEBEF'\" style=\"CURSOR:' hand'; HEIGHT: '21px'; BACKGROUND-COLOR: '#ffffff'\" onmouseout=\"this.style.backgroundColor='#FFFFFF'\" align=left colSpan=2 height=21>\n<a href={$Hope_SitUrl$}ShowProduct.aspx?YX_MID=" + sdr1["YX_ID"].ToString() + ">" + sdr1["YX_ProductName"].ToString() + "</a>\n</TD></TR>\n";
                }
            }
            catch
            { }
            finally
            {
                sdr1.Close();
                Exsql.Close();
            }
            // The layout is assembled after both readers are closed, from the values saved above;
            // product names and the blurb are inserted as stored.
            StringBuilder Stemp = new StringBuilder();
            Stemp.Append(@"
<TABLE cellSpacing=0 borderColorDark=#ffffff 
                        cellPadding=0 width='100%' bgColor='#ff9c00'  
                        borderColorLight=#e3e4e3 border=1>
                         <TBODY>
                         <TR>
                          <TD bgColor='#ffffff'>
                           <TABLE height='281' cellSpacing=0 cellPadding=0 width='199' border=0>
                              <TBODY>
                               <TR>
                               <TD width='42' height='281'>");
                           Stemp.Append(" <IMG height=281 src='{$Hope_SitUrl$}images/d-1.jpg' width=42></TD><TD><TABLE height=281 cellSpacing=0 cellPadding=0  width=157 border=0> <TBODY> <TR>");
                           Stemp.Append(" <TD align=middle width=67 height=83><A title='" + proname + "' style='COLOR: #444444; TEXT-DECORATION: none'");
                           Stemp.Append(" href='{$Hope_SitUrl$}ShowProduct.aspx?YX_MID=" + proid + "'><IMG style='BORDER-RIGHT: #000000 1px solid; BORDER-TOP: #000000 1px solid; BORDER-LEFT: #000000 1px solid; BORDER-BOTTOM: #000000 1px solid' height=69 src='{$Hope_SitUrl$}" + photo + "' width=58 ");
                           Stemp.Append("border=0></A></TD><TD width=90>");
                           Stemp.Append(proMtitle);
                           Stemp.Append("</TD></TR>");
                           Stemp.Append(td);
                           Stemp.Append(@"</TBODY></TABLE></TD></TR></TBODY></TABLE></TD></TR></TBODY></TABLE>
");


            return Stemp.ToString();
        }

        /// <summary>
        /// QQ客服
        /// </summary>
        public string Hope_QQ()
        {
            Exsql.Open();
            // At most four contact rows are shown.
            string sql = "SELECT TOP 4 * FROM Yx_QQ";
            StringBuilder Stemp = new StringBuilder();
            OleDbDataReader sdr = Exsql.Re_dr(sql);
            try
            {
                while (sdr.Read())
                {
                    // Each contact gets two chat links built from Yx_Qq, a phone line and a mailto
                    // link. The first link runs Yx_Qq through Convert.ToInt32, so a non-numeric
                    // value throws; the empty catch then ends the loop and only the contacts
                    // before it are returned.
                    Stemp.Append("<tr><td>\n<table class=QQtab><tr><td>\n<a href='http://wpa.qq.com/msgrd?V=1&Uin="
                        + Convert.ToInt32(sdr["Yx_Qq"].ToString()) + "&Site=dfgd&Menu=no' title=" + sdr["Yx_Title"].ToString() +
                        " target=_blank>\n<img src=images/qqon5.gif  border=0/><br><img src=images/qqon3.gif  border=0/></a></td>\n<td><table><tr><td>\n" +
                        "<a href='http://wpa.qq.com/msgrd?V=1&Uin=" + sdr["Yx_Qq"].ToString() + "&Site=sdfsd&Menu=no'  target=_blank>[" + sdr["Yx_Title"].ToString() +
                        "]</a></td></tr>\n<tr><td><font color=#B51000>[电话]</font>" + sdr["Yx_Tel"].ToString() + "</td></tr>\n<tr><td><font color=#B51000>[邮件]</font>" +
                        "<a href=mailto:" + sdr["Yx_Email"].ToString() + ">" + sdr["Yx_Email"].ToString() + "</a></tr></table>\n</td></tr></table>\n</td></tr>");

                }
            }
            catch
            {
            }
            finally
            {
                sdr.Close();
                Exsql.Close();
            }
            return Stemp.ToString();
        }

        /// <summary>
        /// 留言
        /// </summary>
        /// <param name="col">列数</param>
        /// <param name="row">行数</param>
        /// <param name="fontnum">标题截取字数</param>
        public string Hope_Vote(int col,int row,int fontnum)
        {
            // Shows the first col times row visible messages, those with YX_LyXS=0, oldest first
            // by YX_LyTime.
            int startnum=0;
            startnum=col*row;
            Exsql.Open();
            string sql="SELECT TOP "+startnum+" * FROM YX_LY WHERE YX_LyXS=0 ORDER BY YX_LyTime";
            StringBuilder temp = new StringBuilder();
            OleDbDataReader sdr = Exsql.Re_dr(sql);
            int num = 1;
            temp.Append("<Table><TR>");
            try
            {
                while (sdr.Read())
                {
                    // The full content goes HTML-encoded into the title attribute. The visible
                    // text is cut to fontnum characters by newstr and then passed through the
                    // shared sanitizer, so markup broken by the cut is still cleaned.
                    temp.Append("<TD><table width=100%><TR><TD height=22><IMG height=15 src=\"images/go.gif\" width=15><A title=\"" + HttpUtility.HtmlEncode(sdr["YX_LyContent"].ToString()) + "\"  style=\"COLOR: #444444; TEXT-DECORATION: none\"");
                    temp.Append("href=\"YX_Vote.aspx\">");
                    
                    temp.Append(Sanitizer.Sanitize(newstr(sdr["YX_LyContent"].ToString(), fontnum)) + "</A></TD></TR> ");
                    temp.Append("<TR><TD class=td_margin1 height=1><IMG height=1 src=\"images/x.gif\" width=197></TD></TR></table></TD>");
                    // A <TR> follows every col-th message cell.
                    if (num % col == 0)
                    {
                        temp.Append("<TR>");
                    }
                    num++;
                }
            }
            catch
            { }
            finally
            {
                sdr.Close();
                Exsql.Close();
            }
            temp.Append("</Table>");
            return temp.ToString();
        }


        /// <summary>
        /// 替换标签
        /// </summary>
        /// <param name="temp">模板页</param>
        public string ReplaceHtmlTag(string temp)
        {
            // Tags have the form {#Type*a,b,c#}. The lazy group stops at the first #}, so several
            // tags on one line match separately. All matches are collected once from the original
            // template, before any replacement is made.
            string patten1 = @"{#(.*?)#}";
            StringBuilder sb = new StringBuilder();
            sb.Append(temp);
            MatchCollection mc = Regex.Matches(sb.ToString(), patten1);
            string str;
            int startpos, endpos;
            string str1;
            string[] strtemp;
            string type, value;
            string[] tempid;//保存标签的ID


            foreach (Match m in mc)
            {
                str = "";
                str = m.ToString();
                // startpos skips the two opening characters and endpos points at #}, so the
                // substring is the tag body, for example Hope_News*2,5,20,0,1,2.
                startpos = str.ToString().IndexOf("{#") + 2;
                endpos = str.ToString().IndexOf("#}");

                if (str.ToString().Substring(startpos, endpos - startpos).ToString() != null)
                {
                    str1 = str.ToString().Substring(startpos, endpos - startpos);
                    // The body is split on '*' into the renderer name and its argument list. Every
                    // tag needs the '*', even without arguments, as in {#Hope_ClassSmall*#}.
                    strtemp = str1.Split('*');

                    type = strtemp[0].ToString();
                    value = strtemp[1].ToString();
                    // For an empty argument list GetTagID returns null, which only the
                    // argument-free arms Hope_ClassSmall and Hope_OrderSearch can accept.
                    tempid = GetTagID(value);



                    //替换标签
                    try
                    {
                        // Each arm renders its fragment and replaces every occurrence of the exact
                        // tag text in sb. Unknown types match no arm and leave the tag in place.
                        switch (type)
                        {
                            case "Hope_News":
                                // For example {#Hope_News*2,5,20,0,1,2#} calls
                                // Hope_News(2,5,20,0,1,2): TOP 10 approved news from all
                                // categories, only those with YX_Stat3=1, newest first, titles cut
                                // to 20 characters and marked 推荐.
                                sb = sb.Replace(str.Trim(), Hope_News(Convert.ToInt16(tempid[0]), Convert.ToInt16(tempid[1]), Convert.ToInt16(tempid[2]), Convert.ToInt16(tempid[3]), Convert.ToInt16(tempid[4]), Convert.ToInt16(tempid[5])));
                                break;
                            case "Hope_ProClassList":
                                sb = sb.Replace(str.Trim(), Hope_ProClassList(Convert.ToInt16(tempid[0]), Convert.ToInt16(tempid[1])));
                                break;
                            case "Hope_ShowPro":
                                sb = sb.Replace(str.Trim(), Hope_ShowPro(Convert.ToInt16(tempid[0]), Convert.ToInt16(tempid[1]), Convert.ToInt16(tempid[2])));
                                break;
                            case "Hope_Pro":
                                sb = sb.Replace(str.Trim(), Hope_Pro(Convert.ToInt16(tempid[0]), Convert.ToInt16(tempid[1]), Convert.ToInt16(tempid[2]), Convert.ToInt16(tempid[3]), Convert.ToInt16(tempid[4])));
                                break;
                            case "Hope_NewsClassList":
                                sb = sb.Replace(str.Trim(), Hope_NewsClassList(Convert.ToInt16(tempid[0]), Convert.ToInt16(tempid[1])));
                                break;
                            case "Hope_PageNews":
                                sb = sb.Replace(str.Trim(), Hope_PageNews(Convert.ToInt16(tempid[0]), Convert.ToInt16(tempid[1]), Convert.ToInt16(tempid[2]), Convert.ToInt16(tempid[3]),tempid[4].ToString()));
                                break;
                            case "Hope_PagePro":
                                sb = sb.Replace(str.Trim(), Hope_PagePro(Convert.ToInt16(tempid[0]), Convert.ToInt16(tempid[1]), Convert.ToInt16(tempid[2]), Convert.ToInt16(tempid[3]), tempid[4].ToString()));
                                break;
                            case "Hope_HelpKind":
                                // Arguments are the column count and the title length for
                                // Hope_HelpKind.
                                sb = sb.Replace(str.Trim(), Hope_HelpKind(Convert.ToInt16(tempid[0]), Convert.ToInt16(tempid[1])));
                                break;
                            case "Hope_Vote":
                                // With two arguments this resolves to the Hope_Vote(row, num)
                                // overload, the full message board with its post handling, not the
                                // three-argument summary list.
                                sb = sb.Replace(str.Trim(),Hope_Vote(Convert.ToInt16(tempid[0]), Convert.ToInt16(tempid[1])));
                                break;
                            case "Hope_VoteSome":
                                // Arguments are columns, rows and title length for the compact
                                // message list.
                                sb = sb.Replace(str.Trim(),Hope_VoteSome(Convert.ToInt16(tempid[0]), Convert.ToInt16(tempid[1]), Convert.ToInt16(tempid[2])));
                                break;
                            case "Hope_ClassSmall":
                                sb = sb.Replace(str.Trim(), Hope_ClassSmall());
                                break;
                            case "Hope_ShowSearch":
                                // Arguments are the page size and the excerpt length for the
                                // search results.
                                sb = sb.Replace(str.Trim(), Hope_ShowSearch(Convert.ToInt32(tempid[0]), Convert.ToInt32(tempid[1])));
                                break;
                            case "Hope_PageShowPro":
                                sb = sb.Replace(str.Trim(), Hope_PageShowPro(Convert.ToInt32(tempid[0]), Convert.ToInt32(tempid[1]), Convert.ToInt32(tempid[2])));
                                break;
                            case "Hope_OrderSearch":
                                sb = sb.Replace(str.Trim(), Hope_OrderSearch());
                                break;


                        }
                    }
                    catch (Exception exp)
                    {
                        // An error from a renderer, including a missing argument or a null tempid,
                        // is written straight into the response and that tag stays unreplaced.
                        HttpContext.Current.Response.Write(exp.Message);
                    }
                }

            }
            return sb.ToString();
        }
        /// <summary>
        /// 订单查询
        /// </summary>
        public string Hope_OrderSearch()
        {
            string orderNo = "";
            string strBody = "<table border=0 cellpadding=0 cellspacing=0 width=100% height=50  bgcolor=#fbffff><tr><td>";
            // Without an orderNo value, or when the cleaned value contains no digit at all, the
            // visitor is redirected to Default.aspx. 'A12' passes the digit test; 'ABC' does not.
            if (HttpContext.Current.Request["orderNo"] != null)
            {
                if (Regex.IsMatch(ClearInputString(HttpContext.Current.Request["orderNo"].ToString(), HttpContext.Current.Request["orderNo"].ToString().Length), "[0-9]"))
                {
                    // The cleaned value, with spaces, quotes and angle brackets removed, is what
                    // gets looked up and later passed to SearchShop.
                    orderNo = ClearInputString(HttpContext.Current.Request["orderNo"].ToString(), HttpContext.Current.Request["orderNo"].ToString().Length);
                    try
                    {
                        Exsql.Open();
                    }
                    catch (Exception e)
                    {
                        HttpContext.Current.Response.Write("数据库连接失败!" + e.Message);
                    }

                    string strSQL = "SELECT * FROM  YX_OrderForm WHERE YX_OrderFormID=?";
                    OleDbDataReader sqlrd = null;
                    OleDbCommand sqlcm = new OleDbCommand(strSQL, Exsql.con);
                    // The order number is bound to the single ? placeholder by position.
                    sqlcm.Parameters.AddWithValue("@YX_OrderFormID", orderNo);
                    try
                    {
                        // CommandBehavior.CloseConnection makes closing this reader close the
                        // connection as well.
                        sqlrd = sqlcm.ExecuteReader(CommandBehavior.CloseConnection);
                        if (sqlrd.Read())
                        {
                            // sqlrd[1] is the second column of the order row, shown as the order
                            // number. YX_OrderDate must parse as a DateTime for ToShortDateString.
                            strBody = strBody + "<table border=1 bordercolor=#f7fbff cellpadding=0 cellspacing=0 width=100%><tr bgcolor=#e9f4ff><td height=25 colspan=2 align=left><font color=#999999>订单号：[</font><font color=red>" + sqlrd[1] + "</font><font color=#999999>]的相关信息如下：</font></td></tr><tr><td height=25 align=right width=20%><font color=#999999>订单用户：</td><td align=left>" + sqlrd["YX_OrderUser"] + "</font></td></tr><tr><td height=25 align=right width=20%><font color=#999999>订单总金额：</font></td><td align=left><font color=#999999>￥" + sqlrd["YX_SumPrice"] + "</font></td></tr><tr><td height=25 align=right width=20%><font color=#999999>订购日期：</font></td><td align=left><font color=#999999>" + Convert.ToDateTime(sqlrd["YX_OrderDate"].ToString()).ToShortDateString() + "</font></td></tr><tr><td height=25 align=right width=20%><font color=#999999>收货人：</font></td><td align=left><font color=#999999>" + sqlrd["YX_RGoodsUser"] + ",</font></td></tr></table>";
                            // The item table comes from SearchShop, which runs while this reader
                            // is still open and calls Exsql.Open itself.
                            strBody = strBody + "<table border=1 bordercolor=#e9f4ff cellpadding=0 cellspacing=0 width=100%><tr><td>" + SearchShop(orderNo) + "</td></tr></table>";
                        }
                        else
                        {
                            strBody = strBody + "<font color=red>对不起！没有你要查询的订单号相关信息！</font><a href='#' onclick='javascript:history.back(-1);'>返回</a>";
                        }
                    }
                    catch (Exception e)
                    {
                        HttpContext.Current.Response.Write("查询订单信息时出错！" + e.Message);
                    }
                    if (sqlrd != null)
                    {
                        sqlrd.Close();
                    }
                    Exsql.Close();

                }
                else
                {
                    HttpContext.Current.Response.Redirect("Default.aspx");
                }
            }
            else
            {
                HttpContext.Current.Response.Redirect("Default.aspx");
            }

            // The closing tags are appended on every path that did not redirect.
            strBody = strBody + "</td></tr></table>";
            return strBody;
        }
        /// <summary>
        /// 查询订单详细
        /// </summary>
        /// <param name="orderId">订单编号</param>
        public string SearchShop(string orderId)
        {

            // Lists the items of one order from YX_Shoping: order id, product code, name,
            // quantity, market price and shop price, each followed by a thin divider row.
            string searchshop = "<table border=0 cellpadding=0 cellspacing=0 width=100%><tr bgcolor=#e9f4ff><td height=25><b><font color=#999999>订单号</font></b></td><td><b><font color=#999999>商品编码</font></b></td><td><b><font color=#999999>商品名称</font></b></td><td><b><font color=#999999>订购数量</font></b></td><td><b><font color=#999999>市场单价￥</font></b></td><td><b><font color=#999999>商城单价￥</font></b></td></tr>";
            try
            {
                Exsql.Open();
            }
            catch (Exception e)
            {
                HttpContext.Current.Response.Write("数据库连接失败！" + e.Message);
            }
            string strSQL = "SELECT * FROM YX_Shoping WHERE YX_OrderID=?";
            OleDbDataReader sqlrd = null;
            OleDbCommand sqlcm = new OleDbCommand(strSQL, Exsql.con);
            // A null orderId is bound as DBNull; an equality test against NULL matches no rows, so
            // the table stays empty.
            sqlcm.Parameters.AddWithValue("@YX_OrderID", (object)orderId ?? DBNull.Value);
            try
            {
                sqlrd = sqlcm.ExecuteReader();
                while (sqlrd.Read())
                {
                    searchshop = searchshop + "<tr><td height=25  ><font color=#999999>" + sqlrd["YX_OrderID"] + "</font></td><td ><font color=#999999>" + sqlrd["YX_ProBianMa"] + "</font></td><td align=left width=270  style='word-break:break-all'><font color=#999999>" + sqlrd["YX_ProName"] + "</font></td><td><font color=#999999>" + sqlrd["YX_OrderProNum"] + "</font></td><td><font color=#999999>" + sqlrd["YX_Price"] + "</td><td><font color=#999999>" + sqlrd["YX_ShopPrice"] + "</font></td></tr><tr><td bgcolor=#f7fbff height=2 colspan=6></td></tr>";



                }
            }
            catch (Exception e)
            {
                HttpContext.Current.Response.Write("查询用户购物商品信息时出错！" + e.Message);
            }
            if (sqlrd != null)
            {
                sqlrd.Close();
            }
            Exsql.Close();
            searchshop = searchshop + "</table>";
            return searchshop;
        }

        /// <summary>
        /// 静态HTML替换标签
        /// </summary>
        public string GetStaticTag(string htmls)
        {
            Exsql.Open();
            StringBuilder temp = new StringBuilder();
            temp.Append(htmls);
            // Every stored snippet in YX_ModCms is read; YX_ModCMSName holds the placeholder text
            // and YX_ModCMSCode its replacement.
            OleDbDataReader sdr = Exsql.Re_dr("select * from YX_ModCms");
            string cmscode = "";
            string cmsname = "";
            try
            {
                while (sdr.Read())
                {
                    cmscode = sdr["YX_ModCMSCode"].ToString();
                    cmsname = sdr["YX_ModCMSName"].ToString();
                    // Only these five names are substituted here, matched exactly without
                    // trimming; other rows matter only for the login checks below.
                    switch(cmsname)
                    {
                        case "{$Hope_Top$}":
                            temp = temp.Replace("{$Hope_Top$}", cmscode);
                            break;
                        case "{$Hope_Bottom$}":
                            temp = temp.Replace("{$Hope_Bottom$}", cmscode);
                            break;
                        case "{$Hope_Top2$}":
                            temp = temp.Replace("{$Hope_Top2$}", cmscode);
                            break;
                        case "{$Hope_OrderSearch$}":
                            temp = temp.Replace("{$Hope_OrderSearch$}", cmscode);
                            break;
                        case "{$Hope_RegSuccess$}":
                            temp = temp.Replace("{$Hope_RegSuccess$}", cmscode);
                            break;
                    }


                    // With no username in session, {$Hope_Login$} gets the snippet named
                    // {$Hope_Login$}. Once logged in it gets the snippet named {$Hope_LoginOk$}
                    // instead.
                    if (HttpContext.Current.Session["username"] == null)
                    {
                        if (cmsname.Trim() == "{$Hope_Login$}")
                        {temp=temp.Replace("{$Hope_Login$}",cmscode);}
                    }
                    else
                    {
                        if (cmsname.Trim() == "{$Hope_LoginOk$}")
                        {
                            // The user and cart placeholders are replaced after the LoginOk
                            // snippet is inserted, so they are filled whether they come from that
                            // snippet or from the template.
                            temp = temp.Replace("{$Hope_Login$}", cmscode);
                            temp = temp.Replace("{$Hope_SiteUser$}", HttpContext.Current.Session["username"].ToString());
                            string str = "<a href=\"Basket.aspx?mode=view\" title=\"查看我的购物车\">共有0件商品</a>";
                            // The cart count sums column 1 of every row in the session table
                            // myCartTable; rows holding 2 and 3 give 共有 5件商品. Without a table, or
                            // with no rows, the link keeps the zero text.
                            if (HttpContext.Current.Session["myCartTable"] != null)
                            {
                                int cartNum = 0;
                                DataTable myCartTable = (DataTable)HttpContext.Current.Session["myCartTable"];
                                if (myCartTable.Rows.Count > 0)
                                {
                                    for (int i = 0; i <= myCartTable.Rows.Count - 1; i++)
                                    {
                                        cartNum += Convert.ToInt32(myCartTable.Rows[i][1]);
                                    }
                                    str = "<a href=\"Basket.aspx?mode=view\" title=\"查看我的购物车\">共有 " + cartNum + "件商品</a>";
                                }
                            }
                            temp = temp.Replace("{$Hope_SiteCart$}", str);
                        }
                    }
                }
            }
            catch
            { }
            finally
            {
                sdr.Close();
                Exsql.Close();
            }
            // These renderers run only after the finally above has closed the reader and the
            // connection, because each of them opens and closes Exsql itself.
            temp = temp.Replace("{$Hope_Help$}", Hope_Help());
            temp = temp.Replace("{$Hope_Dc$}", Hope_Dc());
            temp = temp.Replace("{$Hope_ProPH$}", Hope_ProPH());
            temp = temp.Replace("{$Hope_QQ$}", Hope_QQ());
            // {$Hope_SitUrl$} is replaced after the fragments above are inserted, so the
            // site-address placeholders inside the Hope_Dc and Hope_ProPH output are filled too.
            temp = temp.Replace("{$Hope_SitUrl$}", Hope_SitUrl);
            temp = temp.Replace("{$Hope_Addr$}", Hope_Addr);
            temp = temp.Replace("{$Hope_Title$}", Hope_Title);
            temp = temp.Replace("{$Hope_Tel$}", Hope_Tel);
            temp = temp.Replace("{$Hope_Post$}", Hope_Post);
            temp = temp.Replace("{$Hope_Email$}", Hope_Email);
            temp = temp.Replace("{$Hope_Code$}", Hope_Code);
            // This placeholder and the one for Hope_SiteExc below are written with no $ before the
            // closing brace, so templates must use exactly {$Hope_ModelTel} and {$Hope_SiteExc}.
            temp = temp.Replace("{$Hope_ModelTel}", Hope_Moble);
            temp = temp.Replace("{$Hope_Copyright$}", Hope_Copyright);
            temp = temp.Replace("{$Hope_SiteExc}", Hope_SiteExc);
            temp = temp.Replace("{$Hope_KeysWord$}", Hope_KeysWord);
            temp = temp.Replace("{$Hope_Link$}", Hope_Link());
            return temp.ToString();

        }

        /// <summary>
        /// 自定义标签
        /// </summary>
        public string GetUserTag(string Content1)
        {
            Exsql.Open();
            // The pattern matches {$Hope_User followed by one or more underscores, then the
            // shortest text up to $}, for example {$Hope_User_Banner$}.
            string pattern = @"{\$Hope_User_+(.*?)\$}";
            string str = "";
            string str3 = "select * from YX_CMS";
            StringBuilder sb = new StringBuilder();
            sb.Append(Content1);
            MatchCollection mc = Regex.Matches(sb.ToString(), pattern);
            try
            {
                foreach (Match m in mc)
                {
                    str = m.ToString();
                    // YX_CMS is read again for every match. The row whose YX_CMS_Name equals the
                    // whole matched tag supplies the replacement, and a tag that appears twice is
                    // already replaced when its second match is processed.
                    OleDbDataReader sdr = Exsql.Re_dr(str3);
                    StringBuilder temp = new StringBuilder();
                    try
                    {
                        while (sdr.Read())
                        {
                            if (sdr["YX_CMS_Name"].ToString() == str)
                            {

                                sb = sb.Replace(str, sdr["YX_CMS_Code"].ToString());
                            }
                        }
                    }
                    catch
                    { }
                    finally
                    {
                        sdr.Close();
                    }

                }

            }
            catch
            { }
            finally
            {
                // The connection is closed once after all matches; an error from the outer loop is
                // swallowed and the text replaced so far is returned.
                Exsql.Close();
            }

            return sb.ToString();

        }
        /// <summary>
        /// 得到手机模板数据库内的自定义标签
        /// </summary>
        /// <param name="sql">模板自定义标签Sql查询</param>
        /// <returns>返回标签数据</returns>
        public string GetMob(string sql)
        {
            // Runs the SQL given by the caller and returns YX_CMSContent from its first row, or an
            // empty string when there is no row or the read fails.
            StringBuilder StrMob = new StringBuilder();
            Exsql.Open();
            OleDbDataReader sdr = Exsql.Re_dr(sql);
            try
            {
                if(sdr.Read())
                {
                    StrMob.Append(sdr["YX_CMSContent"].ToString());
                }
            }
            catch
            {
            }
            finally
            {
                sdr.Close();
                Exsql.Close();
            }
            return StrMob.ToString();
        }
        /// <summary>
        /// 计算折扣
        /// </summary>
        /// <param name="DZ">折扣</param>
        /// <param name="Price">市场价</param>
        public double propic(double DZ,double Price)
        {
            double str=0;
            // DZ is a discount in tenths of the price: 8 means 80 percent, so DZ 8 and Price 150
            // give 120.
            str=DZ * Price*0.1;
            return str;
        }

        /// <summary>
        /// 截取字符串
        /// </summary>
        /// <param name="str">字符串</param>
        /// <returns>返回数字</returns>
        public  double ParseDiscount(string str)
        {
            // The discount is the text before the first comma; '8.5,abc' gives 8.5. The stored
            // value must contain a comma, since IndexOf returns -1 otherwise and Substring then
            // throws.
            int num=str.IndexOf(",");
            string str1="";
            str1=str.Substring(0,num);
            double str2=Convert.ToDouble(str1);
            return str2;
        }
        /// <summary>
        /// 计算小数位数
        /// </summary>
        public double C1Round(double value, int digit)
        {
            // Rounds at digit decimals by shifting, adding 0.5 and flooring: 12.34 with 1 gives
            // 123.9 floored to 123, so 12.3, and 12.36 gives 12.4. Exact halves go toward positive
            // infinity.
            double vt = Math.Pow(10, digit);
            double vx = value * vt;
            vx += 0.5;
            return (Math.Floor(vx) / vt);
        }
        /// <summary>
        /// 过虑非法字符
        /// </summary>
        private static string ClearInputString(string inputstring, int maxlength)
        {
            // Returns an empty string for null or empty input. Otherwise the input is trimmed, cut
            // to maxlength, stripped of spaces, double quotes and angle brackets, and finally of
            // single quotes.
            StringBuilder retval = new StringBuilder();
            if (inputstring != null && inputstring != System.String.Empty)
            {
                inputstring = inputstring.Trim();
                if (inputstring.Length > maxlength)
                    inputstring = inputstring.Substring(0, maxlength);
                // Example: ' a"b<c> ' trims to 'a"b<c>' and leaves abc. Callers pass the input's
                // own length as maxlength, so the cut never shortens anything.
                for (int i = 0; i < inputstring.Length; i++)
                {
                    switch (inputstring[i])
                    {
                        case ' ':
                            retval.Append("");
                            break;
                        case '"':
                            retval.Append("");
                            break;
                        case '>':
                            retval.Append("");
                            break;
                        case '<':
                            retval.Append("");
                            break;
                        default:
                            retval.Append(inputstring[i]);
                            break;
                    }
                }
                retval.Replace("'", "");


            }
            return retval.ToString();
        }

        /// <summary>
        /// 过滤编号列表
        /// </summary>
        /// <param name="ids">逗号分隔的编号</param>
        private static string ToIdList(string ids)
        {
            // Splits on ASCII commas only and keeps the parts that parse as integers: '3, x,12'
            // gives 3,12. Null or an all-invalid list gives 0, so the result always fits inside IN
            // (...).
            StringBuilder list = new StringBuilder();
            if (ids != null)
            {
                foreach (string part in ids.Split(','))
                {
                    int id;
                    if (int.TryParse(part.Trim(), out id))
                    {
                        if (list.Length > 0)
                        {
                            list.Append(",");
                        }
                        list.Append(id);
                    }
                }
            }
            return list.Length > 0 ? list.ToString() : "0";
        }

        /// <summary>
        /// 添加模糊查询参数
        /// </summary>
        /// <param name="cmd">命令</param>
        /// <param name="txt">关键字</param>
        private static void AddLikeParameters(OleDbCommand cmd, string txt)
        {
            // The number of parameters equals the number of ? characters in the command text. Each
            // one is bound by position to %txt% for a contains match; three placeholders give @p0
            // to @p2, and an empty command text gets none.
            int count = cmd.CommandText.Split('?').Length - 1;
            for (int i = 0; i < count; i++)
            {
                cmd.Parameters.AddWithValue("@p" + i, "%" + txt + "%");
            }
        }

        /// <summary>
        /// 更新用户登录次数
        /// </summary>
        public static void UpdateUser(int nums, string loginTime, string userno)
        {
            // Being static, it creates its own YX_sql rather than using the instance field.
            // Parameters bind by position, so they are added in the order of the ? marks: login
            // count, time, user id. userno must be numeric for Convert.ToInt32.
            YX_sql Exsql = new YX_sql();
            Exsql.Open();
            string str = "UPDATE YX_UserInfo SET YX_LoginNum=?,YX_LoginTime=? where YX_UserID=?";
            OleDbCommand cmd = new OleDbCommand(str, Exsql.con);
            cmd.Parameters.AddWithValue("@YX_LoginNum", nums);
            cmd.Parameters.AddWithValue("@YX_LoginTime", (object)loginTime ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@YX_UserID", Convert.ToInt32(userno));
            cmd.ExecuteNonQuery();
            Exsql.Close();
        }

        /// <summary>
        /// 获取Tag ID
        /// </summary>
        public string[] GetTagID(string stemp)
        {
            // Splits the tag arguments on commas; '2,5,20' gives three strings. An empty string
            // yields null rather than an empty array.
            string[] ids = null;
            try
            {
                if (stemp != "")
                {
                    
                    ids = stemp.Split(',');
                }
            }
            catch
            {
            }
            return ids;
        }

        /// <summary>
        /// Returns the label wrapped in a red span when the flag is exactly 1 and an empty string
        /// for any other value.
        /// </summary>
        public static string Ret_stat(int bs, string str)
        {
            string str1 = "";
            if (bs == 1)
            {
                str1 = "<span style='color:red'>" + str + "</span>";
            }
            return str1;
        }


        /// <summary>
        /// 设置文件
        /// </summary>
        /// <param name="Stemp">内容</param>
        /// <param name="Spath">路径</param>
        public void SetAspx(StringBuilder Stemp, string Spath)
        {
            try
            {
                // Overwrites the file at Spath, since append is false, using Encoding.Default. Any
                // failure, such as a missing folder or no write access, is reported through
                // Show_Msg as an alert that sends the browser back.
                StreamWriter YX_writer = new StreamWriter(Spath, false, System.Text.Encoding.Default);
                YX_writer.Write(Stemp.ToString());
                YX_writer.Flush();
                YX_writer.Close();
            }
            catch
            {
                Show_Msg("写入失败");
            }
        }
        /// <summary>
        /// 提示框
        /// </summary>
        /// <param name="msg">消息提示</param>
        public static void Show_Msg(string msg)
        {
            // The message is placed inside a double-quoted script string, so it must not contain
            // double quotes or line breaks.
            HttpContext.Current.Response.Write("<script>alert(\"" + msg + "\");history.back();</script>");
        }
        /// <summary>
        /// 提示转页
        /// </summary>
        /// <param name="msg">提示消息</param>
        /// <param name="url">转向页面</param>
        public static void Show_Msg(string msg, string url)
        {
            // After the alert the browser goes to url, which is placed inside single quotes in the
            // script.
            HttpContext.Current.Response.Write("<script>alert(\"" + msg + "\");location.href='" + url + "';</script>");
        }

        /// <summary>
        /// Builds the navigation row for offset-based paging: a summary, first, previous, next and
        /// last links, and a jump select, all as query strings on the current page.
        /// </summary>
        private string Pager(int startnum, int count, int pernum, string Wname)
        {
            // The page count is count divided by pernum, rounded up: 23 rows at 10 per page give
            // 3. pernum must be above 0 for the modulo and division.
            int pagenum = 0;
            if (count % pernum == 0)
            {
                pagenum = count / pernum;
            }
            else
            {
                pagenum = count / pernum + 1;
            }

            // The current page is startnum / pernum + 1: startnum 10 gives page 2. When startnum
            // is exactly count - pernum, such as 13 for 23 rows, the page is set to the last one.
            int dqnum = (startnum + pernum) / pernum;
            if (count - pernum == startnum)
            {
                dqnum = pagenum;
            }
            string str = "<br>";

            // gono is called by the jump select below. Each link keeps the parameter named Wname
            // with its current request value, URL-encoded.
            str += "\n<script>function gono(str){window.location.href='?startnum='+str+'&" + Wname + "=" + HttpUtility.UrlEncode(HttpContext.Current.Request[Wname]) + "';}</script>\n";
            str = str + "<tr><td colspan=10>共有记录" + count + "条&nbsp;&nbsp;当前是第" + dqnum + "页&nbsp&nbsp;共有" + pagenum + "页";
            if (count > 0)
            {
                str = str + "&nbsp;&nbsp;<a href='?startnum=0&" + Wname + "=" + HttpUtility.UrlEncode(HttpContext.Current.Request[Wname]) + "'>首页</a>&nbsp;&nbsp;";
            }
            else
            {
                str = str + "&nbsp;&nbsp;首页&nbsp;&nbsp;";
            }
            // A previous link exists only when a full page fits before startnum.
            if (startnum - pernum >= 0)
            {
                str = str + "<a href='?startnum=" + (startnum - pernum) + "&" + Wname + "=" + HttpUtility.UrlEncode(HttpContext.Current.Request[Wname]) + "'>上一页</a>&nbsp;&nbsp;";
            }
            else
            {
                str = str + "上一页&nbsp;&nbsp;";
            }
            // Next and last links appear only while rows remain after this page. The last page
            // starts at pernum * (pagenum - 1), which is 20 for 23 rows at 10 per page.
            if (startnum + pernum <= count - 1)
            {
                str = str + "<a href='?startnum=" + (startnum + pernum) + "&" + Wname + "=" + HttpUtility.UrlEncode(HttpContext.Current.Request[Wname]) + "'>下一页</a>&nbsp;&nbsp;";
                str = str + "<a href='?startnum=" + pernum * (pagenum - 1) + "&" + Wname + "=" + HttpUtility.UrlEncode(HttpContext.Current.Request[Wname]) + "'>尾页</a>&nbsp;&nbsp;";
            }
            else
            {
                str = str + "下一页&nbsp;&nbsp;";
            }
            str = str + "跳至<select name=startnum size=1 onchange=gono(this.options[this.options.selectedIndex].value);>";
            // One option per page, valued with that page's starting offset and with the current
            // page preselected; with count 0 the list has no options.
            for (int i = 1; i <= pagenum; i++)
            {
                str = str + "<option ";
                if (i == dqnum)
                {
                    str = str + "  selected ";
                }
                str = str + "value=" + (pernum * i - pernum) + ">第" + i + "页</option>";
            }
            str = str + "</select>\n";
            str += "</td></tr>\n";
            return str;
        }
        /// <summary>
        /// 类别ID
        /// </summary>
        public int _ClassID
        {
            get
            {
                // Hope_PageNews only checks whether this value is 0.
                return ClassID;
            }
            set
            {
                ClassID = value;
            }
        }
        /// <summary>
        /// 帮助
        /// </summary>
        public string Hope_Help()
        {
            // The help request value selects one entry by id; absent or exactly '0' selects the
            // first row of YX_WebHelp. Any other value must be numeric for Convert.ToInt32.
            string ID="0";
            if (HttpContext.Current.Request["help"] != null)
            {
                ID = HttpContext.Current.Request["help"].ToString();
            }
            try
            {
                Exsql.Open();
                
            }
            catch (Exception e)
            {
                HttpContext.Current.Response.Write("数据库连接失败！"+e.Message);
            }
            string sql="";
            if (ID == "0")
            {
                sql = "SELECT TOP 1 * FROM YX_WebHelp ";
            }
            else
            {
                sql = "SELECT * FROM YX_WebHelp WHERE YX_ID=" + Convert.ToInt32(ID);
            }
            OleDbCommand sqlcmd = new OleDbCommand(sql, Exsql.con);
            OleDbDataReader sqlrd = null;
            string strbody = "<table border=0 cellpadding=0 cellspacing=0 width=100%>";
            try
            {
                sqlrd = sqlcmd.ExecuteReader();
                while (sqlrd.Read())
                {
                    // Title, add time and content are inserted as stored, markup included.
                    strbody = strbody + "<tr bgcolor=#F8F8F8><td  height=30><br><b><font color=#A6290B style='font-size:14px;'>" + sqlrd["YX_TitleHelp"] + "</font></b><br><font style='font-size:9pt;'>(发布于:" + sqlrd["YX_AddTime"] + ")</font></td></tr><tr><td height=20></td></tr><tr><td align=left style='word-break:break-all'>" + sqlrd["YX_TitleContent"] + "</td></tr>";
                }
            }
            catch (Exception e)
            {
                HttpContext.Current.Response.Write("查询帮助信息时出错！"+e.Message);
            }
            if (sqlrd != null)
            {
                sqlrd.Close();
            }
            Exsql.Close();
            strbody = strbody + "</table>";
            return strbody;
        }
        /// <summary>
        /// 帮助分类
        /// </summary>
        public string Hope_HelpKind(int col,int fnum)
        {

            // Lists every help title as a link to ?help=id, cut to fnum characters.
            string strbody = "<table border=0 cellpadding=0 cellspacing=0 width=98%><tr>";
            try
            {
                Exsql.Open();
                
            }
            catch (Exception e)
            {
                HttpContext.Current.Response.Write("数据库连接失败！"+e.Message);
            }
            string sql="SELECT * FROM YX_WebHelp";
            OleDbCommand sqlcmd = new OleDbCommand(sql, Exsql.con);
            OleDbDataReader sqlrd = null;
            try
            {
                sqlrd = sqlcmd.ExecuteReader();
                int i = 1;
                while (sqlrd.Read())
                {
                    strbody = strbody + "<td align=left height=25 bgcolor=#FFFFE6>&nbsp;&nbsp;&nbsp;&nbsp;◆&nbsp;&nbsp;&nbsp;&nbsp;<a href=?help=" + sqlrd["YX_id"] + ">" + newstr(sqlrd["YX_TitleHelp"].ToString(), fnum) + "</a></td>";
                    // After every col titles a white divider row spanning col columns starts a new
                    // row.
                    if (i % col == 0)
                    {
                        strbody = strbody + "<tr ><td bgcolor=white height=1 colspan=" + col + "></td></tr><tr bgcolor=#FFFFE6>";
                    }
                    i++;
                }
            }
            catch (Exception e)
            {
                HttpContext.Current.Response.Write("查询帮助分类信息时出错！"+e.Message);
            }
            if (sqlrd != null)
            {
                sqlrd.Close();
            }
            Exsql.Close();

            strbody = strbody + "</table>";

            return strbody;
        }
        /// <summary>
        /// 留言版
        /// </summary>
        public string Hope_Vote(int row, int num)
        {
            // The post branch runs only when the submit button go and the name, subject and
            // content fields are all present in the request.
            if (HttpContext.Current.Request["go"] != null && HttpContext.Current.Request["lyname"] != null && HttpContext.Current.Request["lysubject"] != null && HttpContext.Current.Request["content"] != null)
            {
                // ClearInputString returns an empty string, never null, so of these three tests
                // only the non-empty content check can reject a post. A rejected post gets an
                // alert, a history back and Response.End.
                if (ClearInputString(HttpContext.Current.Request["content"].ToString(), HttpContext.Current.Request["content"].ToString().Length) != "" && ClearInputString(HttpContext.Current.Request["lysubject"].ToString(), HttpContext.Current.Request["lysubject"].ToString().Length) != null && ClearInputString(HttpContext.Current.Request["content"].ToString(), HttpContext.Current.Request["content"].ToString().Length) != null)
                {
                    try
                    {
                        Exsql.Open();
                    }
                    catch (Exception e)
                    {
                        HttpContext.Current.Response.Write("连接数据库时出错!" + e.Message);
                    }

                    // The optional contact fields are cleaned by ClearInputString; name, subject
                    // and content are stored as submitted.
                    string lyPhone = "";
                    if (HttpContext.Current.Request["lyphone"] != null)
                    {
                        lyPhone = ClearInputString(HttpContext.Current.Request["lyphone"].ToString(), HttpContext.Current.Request["lyphone"].ToString().Length);
                    }
                    string lyEmail = "";
                    if (HttpContext.Current.Request["lyemail"] != null)
                    {
                        lyEmail = ClearInputString(HttpContext.Current.Request["lyemail"].ToString(), HttpContext.Current.Request["lyemail"].ToString().Length);
                    }
                    string lyAddr = "";
                    if (HttpContext.Current.Request["lyaddr"] != null)
                    {
                        lyAddr = ClearInputString(HttpContext.Current.Request["lyaddr"].ToString(), HttpContext.Current.Request["lyaddr"].ToString().Length);
                    }
                    string lyQq = "";
                    if (HttpContext.Current.Request["lyqq"] != null)
                    {
                        lyQq = ClearInputString(HttpContext.Current.Request["lyqq"].ToString(), HttpContext.Current.Request["lyqq"].ToString().Length);
                    }
                    string lyContent = "";
                    // Content is cut to 2000 characters, the declared size of its parameter.
                    if (HttpContext.Current.Request["content"].ToString().Length > 2000)
                    { lyContent = HttpContext.Current.Request["content"].ToString().Substring(0, 2000); }
                    else
                    {
                        lyContent = HttpContext.Current.Request["content"].ToString();
                    }


                    // The parameters are filled by index 0 to 6 in the order of the VALUES list,
                    // and that order, not the parameter names, decides which value goes to which
                    // column.
                    string strSQL = "INSERT INTO YX_LY(YX_LyUser,YX_LyTitle,YX_LyContent,YX_LyEmail,YX_LyQQ,YX_LyTel,YX_LyAddr) VALUES(@YX_LyUser,@YX_LyTitle,@YX_LyContent,@YX_LyEmail,@YX_LyQQ,@YX_LyTel,@YX_LyAddr)";
                    OleDbCommand sqlcm = new OleDbCommand(strSQL, Exsql.con);
                    sqlcm.Parameters.Add(new OleDbParameter("@YX_LyUser", OleDbType.VarChar, 20));
                    sqlcm.Parameters.Add(new OleDbParameter("@YX_LyTitle", OleDbType.VarChar, 50));
                    sqlcm.Parameters.Add(new OleDbParameter("@YX_LyContent", OleDbType.VarChar, 2000));
                    sqlcm.Parameters.Add(new OleDbParameter("@YX_LyEmail", OleDbType.VarChar, 30));
                    sqlcm.Parameters.Add(new OleDbParameter("@YX_LyQQ", OleDbType.VarChar, 30));
                    sqlcm.Parameters.Add(new OleDbParameter("@YX_LyEmail", OleDbType.VarChar, 50));
                    sqlcm.Parameters.Add(new OleDbParameter("@YX_LyAddr", OleDbType.VarChar, 50));
                    sqlcm.Parameters[0].Value = HttpContext.Current.Request["lyname"].ToString();
                    sqlcm.Parameters[1].Value = HttpContext.Current.Request["lysubject"].ToString();
                    sqlcm.Parameters[2].Value = lyContent;
                    sqlcm.Parameters[3].Value = lyEmail;
                    sqlcm.Parameters[4].Value = lyQq;
                    sqlcm.Parameters[5].Value = lyPhone;
                    sqlcm.Parameters[6].Value = lyAddr;
                    try
                    {
                        sqlcm.ExecuteNonQuery();
                        // On success an alert sends the browser to Messages.aspx and Response.End
                        // stops the rest of the page.
                        HttpContext.Current.Response.Write("<script>alert('留言成功！谢谢你的留言！');location.href='Messages.aspx';</script>");
                        HttpContext.Current.Response.End();
                    }
                    catch (Exception e)
                    {
                        HttpContext.Current.Response.Write("添加留言是出错！ " + e.Message);
                    }

                }
                else
                {
                    HttpContext.Current.Response.Write("<script>alert('请填写完整信息！');history.back(-1);</script>");
                    HttpContext.Current.Response.End();
                }

            }
            // The listing below runs on every request, after any post; startnum must be numeric.
            int startnum = 0;
            if (HttpContext.Current.Request.QueryString["startnum"] != null)
            {
                startnum = Convert.ToInt32(HttpContext.Current.Request.QueryString["startnum"].ToString());
            }



            string strbody = "<table>";
            Exsql.Open();
            // Visible messages are listed newest first. row is the page size and num the excerpt
            // length for each message's content.
            string sql = "SELECT  * FROM YX_LY WHERE YX_LyXS=0 ORDER BY YX_LyTime desc";
            OleDbDataAdapter sda = new OleDbDataAdapter(sql, Exsql.con);
            DataSet ds = new DataSet();
            sda.Fill(ds, startnum, row, "mess");
            Exsql.Close();
            foreach (System.Data.DataRow dr in ds.Tables["mess"].Rows)
            {
                // Name and subject are HTML-encoded, and the content is shortened by CutVarchar
                // and then sanitized. The contact fields, the reply and its time are inserted as
                // stored.
                strbody = strbody + "<tr><td><table border=1 bordercolor=#FFFFFF cellpadding=0 cellspacing=0  width=100%><tr bgcolor=#4B6EB5><td height=25 width=100 bgcolor=#FFCB7D><font color=#000000>客户留言：</font></td><td width=650 align=left bgcolor=#FFCB7D><font color=#000000>[" + HttpUtility.HtmlEncode(dr["YX_LyUser"].ToString()) + "]</font>&nbsp;<font color=#000000>于&nbsp;" + dr["YX_LyTime"].ToString() + "&nbsp;的留言</font> <a href=\"#Vote\"> [我要留言]</a></td></tr><tr bgcolor=#F8F9F7><td height=25 width=100>主题：</td><td style='word-break:break-all' align=left><font color=#666666>" + HttpUtility.HtmlEncode(dr["YX_LyTitle"].ToString()) + "</font></td></tr><tr bgcolor=#FBFBFB><td width=100 height=25 >内容：</td><td style='word-break:break-all' align=left><font color=#666666>" + Sanitizer.Sanitize(CutVarchar(dr["YX_LyContent"].ToString(), num)) + "</font></td></tr><tr bgcolor=#F9F9F9><td style='word-break:break-all' colspan=2 align=right height=20><font color=#666666>Emial:<a href='mailto:" + dr["YX_LyEmail"].ToString() + "'>" + dr["YX_LyEmail"].ToString() + "</a>&nbsp;&nbsp;QQ:" + dr["YX_LyQQ"].ToString() + "&nbsp;&nbsp;Tel:" + dr["YX_LyTel"].ToString() + "&nbsp;&nbsp;联系地址:" + dr["YX_LyAddr"].ToString() + "</font>&nbsp;&nbsp;</td></tr><tr  bgcolor=#FBFBFB><td height=25 width=100>回复：<br>" + dr["YX_HFTime"].ToString() + "</td><td style='word-break:break-all' align=left> <font color=#FF9C00>" + dr["YX_HFContent"].ToString() + "</font></td></tr></table></td></tr> ";
            }
            strbody = strbody + "</Table>";
            Exsql.Open();
            // The total is counted on a fresh open of the connection, after the Fill above has
            // closed it.
            string sql1 = "SELECT  count(*) FROM YX_LY WHERE YX_LyXS=0  ";
            OleDbCommand sqlcmd = new OleDbCommand(sql1, Exsql.con);
            int count = Convert.ToInt32(sqlcmd.ExecuteScalar());
            Exsql.Close();
            // Pager1 links carry only startnum, since the board has no other filter.
            strbody = strbody + "<table><tr><td>" + Pager1(startnum, count, row) + "</td></tr></table><br><br>";

            strbody = strbody + "<table border=0 width=99% cellpadding=0 cellspacing=0 height=30 ><tr ><td align=left height=25 bgcolor=#4B6EB5><b><font color=white>&nbsp;&nbsp;发表留言：<a name=\"#Vote\"></a></font></b></td></tr><tr><td height=25><font color=#0099CC>亲爱的客户：谢谢你的留言，我们将仔细阅读并予以回复！</font></td></tr></table>";
            // subchk rejects a blank name or subject and copies the editor's HTML into the hidden
            // content field before the form posts back to this page.
            strbody = strbody + "<script>function subchk() { if(document.liuyanform.lyname.value.replace(/^\\s+|\\s+$/g,'')=='') {alert('请输入姓名！');document.liuyanform.lyname.focus();return false; }if(document.liuyanform.lysubject.value.replace(/^\\s+|\\s+$/g,'')==''){alert('请输入留言主题！');document.liuyanform.lysubject.focus();return false;}if(window.content_html.getHTML()==''){alert('请输入留言内容！');return false;}document.liuyanform.content.value=window.content_html.getHTML();} </SCRIPT>  ";
            strbody = strbody + "<form name=liuyanform method=post action=? onSubmit='return subchk()'><table width=100% cellpadding=2 cellspacing=2 height=30 > <tr><td width=20% align=right height=25 bgcolor=#F8F5F5><lable name=label1></lable><font color=red>*</font>姓名： </td><td align=left bgcolor=#F8F5F5> <input type=text name=lyname maxlength=20 onblur=if(this.value.replace(/^\\s+|\\s+$/g,'')=='')alert('姓名不能为空!')></td></tr>";
            strbody = strbody + "<tr><td align=right height=25 bgcolor=#F8F5F5>Email：</td><td align=left bgcolor=#F8F5F5><input type=text name=lyemail maxlength=30 onblur=if(/^\\w+((-\\w+)|(\\.\\w+))*\\@[A-Za-z0-9]+((\\.|-)[A-Za-z0-9]+)*\\.[A-Za-z0-9]+$/.test(this.value)==false){alert('请输入正确的Email地址！');}></td></tr>";
            strbody = strbody + "<tr><td align=right height=25 bgcolor=#F8F5F5>联系电话：</td><td align=left bgcolor=#F8F5F5><input type=text name=lyphone maxlength=15></td></tr><tr><td align=right height=25 bgcolor=#F8F5F5>联系地址：</td><td align=left bgcolor=#F8F5F5><input type=text name=lyaddr maxlength=50></td></tr><tr><td align=right bgcolor=#F8F5F5>QQ：</td><td align=left bgcolor=#F8F5F5><input type=text name=lyqq maxlength=15></td></tr>";
            strbody = strbody + "<tr><td align=right height=25 bgcolor=#F8F5F5><font color=red>*</font>主题：</td><td align=left bgcolor=#F8F5F5><input type=text name=lysubject maxlength=50 onblur=if(this.value.replace(/^\\s+|\\s+$/g,'')=='')alert('主题不能为空!')></td></tr>";
            // The rich-text editor runs in an iframe loading webedit/ewebeditor.htm, bound to the
            // hidden content field that the server reads on post.
            strbody = strbody + "<tr><td align=right bgcolor=#F8F5F5><font color=red bgcolor=#F8F5F5>*</font>内容：</td><td align=left bgcolor=#F8F5F5><input type='hidden' name='content' id='content'  ><IFRAME SRC='webedit/ewebeditor.htm?id=content' id='content_html'  width='500' height='300'></IFRAME><td></tr><tr><td align=center colspan=2><br><br><input type=submit value=我要发表留言 name=go )></td></tr></table></form>";
            return strbody;
        }
        /// <summary>
        /// 留言
        /// </summary>
        /// <param name="str">内容</param>
        /// <param name="num">截取字数</param>
        private string CutVarchar(string str, int num)
        {
            string str1 = "";
            // The length test uses the trimmed text but the slice uses the original: 'abcdef' with
            // 3 gives 'abc.......', and ' abc ' with 3 is returned untouched, spaces included.
            int str2 = str.Trim().Length;
            if (str2 <= num)
            {
                str1 = str;
            }
            else
            {
                str1 = str.Substring(0, num).ToString() + ".......";
            }
            return str1;
        }
        /// <summary>
        /// Same page arithmetic as Pager, but the links carry only startnum, and the summary also
        /// shows the page size.
        /// </summary>
        private string Pager1(int startnum, int count, int pernum)
        {
            int pagenum = 0;
            if (count % pernum == 0)
            {
                pagenum = count / pernum;
            }
            else
            {
                pagenum = count / pernum + 1;
            }

            int dqnum = (startnum + pernum) / pernum;
            if (count - pernum == startnum)
            {
                dqnum = pagenum;
            }
            string str = "<br>";
            str += "\n<script>function gono(str){window.location.href='?startnum='+str ;}</script>\n";
            str = str + "<tr><td colspan=10>共有记录" + count + "条&nbsp;每页显示" + pernum + "条记录&nbsp;当前是第" + dqnum + "页&nbsp&nbsp;共有" + pagenum + "页";
            if (count > 0)
            {
                str = str + "&nbsp;&nbsp;<a href='?startnum=0 '>首页</a>&nbsp;&nbsp;";
            }
            else
            {
                str = str + "&nbsp;&nbsp;首页&nbsp;&nbsp;";
            }
            if (startnum - pernum >= 0)
            {
                str = str + "<a href='?startnum=" + (startnum - pernum) + "   '>上一页</a>&nbsp;&nbsp;";
            }
            else
            {
                str = str + "上一页&nbsp;&nbsp;";
            }
            if (startnum + pernum <= count - 1)
            {
                str = str + "<a href='?startnum=" + (startnum + pernum) + "  '>下一页</a>&nbsp;&nbsp;";
                str = str + "<a href='?startnum=" + pernum * (pagenum - 1) + " '>尾页</a>&nbsp;&nbsp;";
            }
            else
            {
                str = str + "下一页&nbsp;&nbsp;";
            }
            str = str + "跳至<select name=startnum size=1 onchange=gono(this.options[this.options.selectedIndex].value);>";
            for (int i = 1; i <= pagenum; i++)
            {
                str = str + "<option ";
                if (i == dqnum)
                {
                    str = str + "  selected ";
                }
                str = str + "value=" + (pernum * i - pernum) + ">第" + i + "页</option>";
            }
            str = str + "</select>\n";
            str += "</td></tr>\n";
            return str;
        }
        /// <summary>
        /// 搜索结果
        /// </summary>
        public string Hope_ShowSearch(int pernum, int fontnum)
        {
            string str = "<table border=0 cellpadding=0 cellspacing=0 width=100%>";
            // A page size of 0 or less is raised to 1, so the modulo and division in Pager2 always
            // have a non-zero divisor.
            if (pernum <= 0)
            {
                pernum = 1;
            }
            // The search runs only when btn, SearchText and SearchKind are all present and the
            // cleaned text is non-empty; otherwise the visitor is redirected to Default.aspx.
            if (HttpContext.Current.Request["btn"] != null && HttpContext.Current.Request["SearchText"] != null && HttpContext.Current.Request["SearchKind"] != null)
            {
                if (ClearInputString(HttpContext.Current.Request["SearchText"].ToString(), HttpContext.Current.Request["SearchText"].ToString().Length) != "" && ClearInputString(HttpContext.Current.Request["SearchKind"].ToString(), HttpContext.Current.Request["SearchKind"].ToString().Length) != null)
                {

                    // Both values are cleaned, so a search for 'red shoe' becomes 'redshoe'
                    // because spaces are removed. The offset is cleaned too and must then be
                    // numeric.
                    string num = ClearInputString(HttpContext.Current.Request["SearchKind"].ToString(), HttpContext.Current.Request["SearchKind"].ToString().Length);
                    string txt = ClearInputString(HttpContext.Current.Request["SearchText"].ToString(), HttpContext.Current.Request["SearchText"].ToString().Length);
                    int startnum = 0;
                    if (HttpContext.Current.Request.QueryString["startnum"] != null)
                    {
                        startnum = Convert.ToInt32(ClearInputString(HttpContext.Current.Request.QueryString["startnum"].ToString(), HttpContext.Current.Request.QueryString["startnum"].ToString().Length));
                    }
                    int pernum1 = pernum;

                    try
                    {
                        Exsql.Open();

                    }
                    catch (Exception e)
                    {
                        HttpContext.Current.Response.Write("数据库连接失败！" + e.Message);
                    }
                    string sql = "";
                    // SearchKind 1 searches products by name, keywords and details; 2 searches
                    // news by title and content. Any other kind leaves sql empty, and the
                    // resulting Fill error is written to the response.
                    if (num == "1")
                    {
                        sql = "SELECT * FROM YX_Product WHERE YX_ProductName   LIKE ? OR YX_KeysWord LIKE ? OR YX_ProXXCon LIKE ?";
                    }
                    if (num == "2")
                    {
                        sql = "SELECT * FROM YX_News WHERE YX_NewsTitle LIKE ? OR YX_Content LIKE ?";
                    }

                    DataSet ds = new DataSet();


                    try
                    {

                        OleDbDataAdapter dataAdapter = new OleDbDataAdapter(sql, Exsql.con);

                        dataAdapter.SelectCommand.CommandType = CommandType.Text;
                        // The three or two ? marks all get the same %text% value through
                        // AddLikeParameters.
                        AddLikeParameters(dataAdapter.SelectCommand, txt);

                        dataAdapter.Fill(ds, startnum, pernum1, "searchtb");

                    }
                    catch (Exception e)
                    {
                        HttpContext.Current.Response.Write("执行搜索信息时出错！" + e.Message);
                    }
                    Exsql.Close();


                    try
                    {
                        Exsql.Open();

                    }
                    catch (Exception e)
                    {
                        HttpContext.Current.Response.Write("数据库连接失败！" + e.Message);
                    }
                    string sql1 = "";

                    int count = 0;
                    // serchnum starts at 1 and rises per shown row, so a value of 1 after the
                    // loops means no results and a not-found note replaces the pager.
                    int serchnum = 1;

                    if (num == "1")
                    {
                        sql1 = "SELECT count(*) FROM YX_Product WHERE YX_ProductName   LIKE ? OR YX_KeysWord LIKE ? OR YX_ProXXCon LIKE ?";
                    }
                    if (num == "2")
                    {
                        sql1 = "SELECT count(*) FROM YX_News WHERE YX_NewsTitle LIKE ? OR YX_Content LIKE ?";
                    }
                    try
                    {
                        OleDbCommand sqlcmd = new OleDbCommand(sql1, Exsql.con);
                        AddLikeParameters(sqlcmd, txt);
                        count = Convert.ToInt32(sqlcmd.ExecuteScalar());
                    }
                    catch (Exception e)
                    {
                        HttpContext.Current.Response.Write("查询搜索数据信息时出错！" + e.Message);
                    }
                    Exsql.Close();
                    if (num == "1")
                    {
                        // Product rows link to the product and to its category list, and show
                        // YX_ProXXCon cut to fontnum characters.
                        foreach (System.Data.DataRow dr in ds.Tables["searchtb"].Rows)
                        {
                            serchnum++;
                            str = str + "<tr bgcolor=#FAFAFA><td height=25 colspan=3　style='word-break:break-all'><font color=#00AFDB>商品名称：</font><a href='ShowProduct.aspx?YX_MID=" + dr["YX_ID"].ToString() + "' target=_blank>" + dr["YX_ProductName"].ToString() + "</a> &nbsp;&nbsp;&nbsp;&nbsp;<a href='Productlist_1.aspx?ClassId=" + dr["YX_Class"].ToString() + "' target=_blank>查看该商品的所属种类的所有商品</a></td></tr><tr><td width=100><a href='ShowProduct.aspx?YX_MID=" + dr["YX_ID"].ToString() + "' target=_blank><img src=" + dr["YX_Spic"].ToString() + " border=0 width=100 height=100></a></td><td width=1000 valign=top align=left colspan=2 style='word-break:break-all' height=50>&nbsp;&nbsp;<font color=#666666>" + CutVarchar(dr["YX_ProXXCon"].ToString(), fontnum) + "</font></td></tr><tr><td colspan=3 bgcolor=#ECECEC height=2> </td></tr>";


                        }
                    }
                    if (num == "2")
                    {
                        foreach (System.Data.DataRow dr in ds.Tables["searchtb"].Rows)
                        {
                            serchnum++;
                            // News titles are cut to 20 characters and the content to fontnum.
                            str = str + "<tr bgcolor=#FAFAFA><td height=25>▼&nbsp;<a href='YX_ShowNews.aspx?YX_ID=" + dr["YX_ID"].ToString() + "' target=_blank>" + CutVarchar(dr["YX_NewsTitle"].ToString(), 20) + "</a> </td><td align=center><font color=#666666>点击次数：" + dr["YX_ViewNum"].ToString() + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;［更新时间：" + dr["YX_Addtime"].ToString() + "］</font></td></tr><tr><td colspan=2 style='word-break:break-all' height=50 valign=top >&nbsp;&nbsp;&nbsp;&nbsp;" + CutVarchar(dr["YX_Content"].ToString(), fontnum) + "</td></tr><tr><td colspan=2 bgcolor=#ECECEC height=2> </td></tr>";
                        }
                    }
                    str = str + "</table>";
                    if (serchnum == 1)
                    {
                        str = str + "<table border=0 bgcolor=#ECECEC cellpadding=0 cellspacing=0 width=100%><tr><td height=20></td></tr><tr><td align=center height=25 valign=top><font color=red>对不起！没有你查询的信息！</font>&nbsp;&nbsp;&nbsp;<a href='#' onclick='javascript:history.back(-1);'>返回</a></td></tr><table>";
                    }
                    if (serchnum != 1)
                    {
                        // Pager2 receives the cleaned kind and text so every page repeats the same
                        // search.
                        str = str + "<table align=center><tr><td align=center>" + Pager2(startnum, count, pernum1, num, txt) + "</td></tr></table><br><br>";
                    }
                }
                else
                {
                    HttpContext.Current.Response.Redirect("Default.aspx");
                }


            }
            else
            {
                HttpContext.Current.Response.Redirect("Default.aspx");
            }
            Exsql.Close();
            return str;
        }

        private string Pager2(int startnum, int count, int pernum, string type, string key)
        {
            int pagenum = 0;
            if (count % pernum == 0)
            {
                pagenum = count / pernum;
            }
            else
            {
                pagenum = count / pernum + 1;
            }

            int dqnum = (startnum + pernum) / pernum;
            if (count - pernum == startnum)
            {
                dqnum = pagenum;
            }
            string str = "<br>";
            str += "\n<script>function gono(str){window.location.href='?btn=sk&SearchKind=" + type + "&SearchText=" + key + "&startnum='+str ;}</script>\n";
            str = str + "<tr><td colspan=10>共有记录" + count + "条&nbsp;每页显示" + pernum + "条记录&nbsp;当前是第" + dqnum + "页&nbsp&nbsp;共有" + pagenum + "页";
            if (count > 0)
            {
                str = str + "&nbsp;&nbsp;<a href='?btn=sk&SearchKind=" + type + "&SearchText=" + key + "&startnum=0 '>首页</a>&nbsp;&nbsp;";
            }
            else
            {
                str = str + "&nbsp;&nbsp;首页&nbsp;&nbsp;";
            }
            if (startnum - pernum >= 0)
            {
                str = str + "<a href='?btn=sk&SearchKind=" + type + "&SearchText=" + key + "&startnum=" + (startnum - pernum) + "   '>上一页</a>&nbsp;&nbsp;";
            }
            else
            {
                str = str + "上一页&nbsp;&nbsp;";
            }
            if (startnum + pernum <= count - 1)
            {
                str = str + "<a href='?btn=sk&SearchKind=" + type + "&SearchText=" + key + "&startnum=" + (startnum + pernum) + "  '>下一页</a>&nbsp;&nbsp;";
                str = str + "<a href='?btn=sk&SearchKind=" + type + "&SearchText=" + key + "&startnum=" + pernum * (pagenum - 1) + " '>尾页</a>&nbsp;&nbsp;";
            }
            else
            {
                str = str + "下一页&nbsp;&nbsp;";
            }
            str = str + "跳至<select name=startnum size=1 onchange=gono(this.options[this.options.selectedIndex].value);>";
            for (int i = 1; i <= pagenum; i++)
            {
                str = str + "<option ";
                if (i == dqnum)
                {
                    str = str + "  selected ";
                }
                str = str + "value=" + (pernum * i - pernum) + ">第" + i + "页</option>";
            }
            str = str + "</select>\n";
            str += "</td></tr>\n";
            return str;
        }

        /// <summary>
        /// 留言版2
        /// </summary>
        /// <param name="col">列数</param>
        /// <param name="row">行数</param>
        /// <param name="fnum">标题截取字数</param>
        public string Hope_VoteSome(int col,int row,int fnum)
        {
            // Shows the first col times row visible messages, oldest first, as title and date
            // cells.
            int num=col*row;
            string str = "<table border=0 cellpadding=0 cellspacing=0 width=100%><tr>";
            try
            {
                Exsql.Open();

            }
            catch (Exception e)
            {
                HttpContext.Current.Response.Write("数据库连接失败! "+e.Message);
            }
            string sql = "SELECT TOP " + num + " * FROM YX_LY WHERE YX_LyXS=0 ORDER BY YX_LyTime";
            OleDbCommand sqlcmd = new OleDbCommand(sql, Exsql.con);
            OleDbDataReader sqlrd = null;
            int i = 1;
            try
            {
                sqlrd = sqlcmd.ExecuteReader();
                while (sqlrd.Read())
                {
                    // Titles are cut to fnum characters and then HTML-encoded; YX_LyTime must
                    // convert to a DateTime.
                    str = str + "<td><img src=images/go.gif></td><td style='word-break:break-all' height=20 >&nbsp;&nbsp;<a href=Messages.aspx>" + HttpUtility.HtmlEncode(CutVarchar(sqlrd["YX_LyTitle"].ToString(), fnum)) + "</a></td><td>" + Convert.ToDateTime(sqlrd["YX_LyTime"]).ToShortDateString() + "</td>";
                    // A <tr> follows every col-th message.
                    if (i % col == 0)
                    {
                        str = str + "<tr>";
                    }
                    i++;
                }
            }
            catch (Exception e)
            {
                HttpContext.Current.Response.Write("查询留言时出错！"+e.Message);
            }

            if (sqlrd != null)
            {
                sqlrd.Close();
            }
            Exsql.Close();
            str = str + "</table>";
            return str;

        }
        /// <summary>
        /// 友情连接
        /// </summary>
        public string Hope_Link()
        {
            try
            {
                Exsql.Open();

            }
            catch (Exception e)
            {
                HttpContext.Current.Response.Write("数据库连接失败！" + e.Message);
            }
            // Only approved links, those with YX_Ver=1, are listed, each as an 83 by 35 logo
            // image.
            string sql = "SELECT * FROM YX_Link WHERE YX_Ver=1";
            OleDbCommand sqlcmd = new OleDbCommand(sql, Exsql.con);
            OleDbDataReader sqlrd = null;
            int i = 1;
            string strbody = "<table border=0 cellpadding=0 cellspacing=0 width=100%> <tr><td height=1 bgcolor=#F8F9F7></td></tr><tr><td height=10></td></tr></table><table border=0 cellpadding=0 cellspacing=0 width=100%> <tr>";
            try
            {
                sqlrd = sqlcmd.ExecuteReader();
                while (sqlrd.Read())
                {
                    strbody = strbody + "<td><a href=" + sqlrd["YX_Url"] + "><img alt=" + sqlrd["YX_WebName"] + " border=0 src='" + sqlrd["YX_Logo"] + "' width=83 height=35></a>&nbsp;&nbsp;</td>";
                    // The row break is added only after the eighth link, so links from the ninth
                    // on all stay in the second row.
                    if (i == 8)
                    {
                        strbody = strbody + "</tr><tr>";
                    }
                    i++;
                }
            }
            catch (Exception e)
            {
                HttpContext.Current.Response.Write("查询友情连接时出错！"+e.Message);
            }
            if (sqlrd != null)
            {
                sqlrd.Close();
            }
            Exsql.Close();
            strbody = strbody + "</tr></table>";
            return strbody;
        }
        /// <summary>
        /// 第三级分类
        /// </summary>
        public string Hope_ClassSmall()
        {
            string strbody="";
            // Needs ClassId in the request; without it the method returns the no-category note.
            if (HttpContext.Current.Request["ClassId"] != null)
            {
                string body = "<table width=96% align=center border=0 cellpadding=0 cellspacing=0 bgcolor=#F8F9F7><tr><td style='word-break:break-all' width=570>";
                try
                {
                    Exsql.Open();
                }
                catch (Exception e)
                {
                    HttpContext.Current.Response.Write("数据库连接失败！" + e.Message);
                }
                // Lists the children of ClassId whose YX_DePath is 2, each as a link back to this
                // page with the child's id. ClassId must be numeric.
                string sql = "SELECT * FROM YX_ProductClass WHERE YX_ParentID=" + Convert.ToInt32(HttpContext.Current.Request["ClassId"].ToString()) + " AND YX_DePath=2";
                OleDbCommand sqlcmd = new OleDbCommand(sql, Exsql.con);
                OleDbDataReader sqlrd = null;
                // i starts at 1 and rises per child, so i still being 1 means no children, and the
                // whole table is replaced by the no-category note.
                int i=1;
                try
                {
                    sqlrd = sqlcmd.ExecuteReader();
                    while (sqlrd.Read()) 
                    {
                        i++;
                        body = body + "&nbsp;&nbsp<a href=?ClassId=" + sqlrd["YX_ID"] + ">" + sqlrd["YX_ClassName"] + "</a>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                    }
                    body = body + "</td></tr></table>";
                    if (i == 1)
                    {
                        body = "<font color=red>无分类！</font>";
                    }
                }
                catch (Exception e)
                {
                    HttpContext.Current.Response.Write("查询商品第三级类别时出错！" + e.Message);
                }
                if (sqlrd != null)
                {
                    sqlrd.Close();
                }
                Exsql.Close();
                strbody = body;
            }
            else
            {
                strbody = "<font color=red>无分类！</font>";
            }
            return strbody;
        }

    }
}
