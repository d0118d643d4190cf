<%@ Page Language="C#" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Text" %>
<%@ Import Namespace="DrabeTra" %>
<%-- Test-only page, served by the tests' own site instance: makes the call that ?call= names and prints what came back. --%>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        YX_sql db = new YX_sql();
        try
        {
            switch (Request["call"])
            {
                case "UpdateUser":
                    CHope_Cms.UpdateUser(Convert.ToInt32(Request["nums"]), Request["time"], Request["user"]);
                    break;
                case "SetAspx":
                    new CHope_Cms().SetAspx(new StringBuilder(Request["text"]), Server.MapPath("~/App_Data/") + Request["file"]);
                    break;
                case "Show_Msg":
                    if (Request.QueryString["url"] == null)
                    {
                        CHope_Cms.Show_Msg(Request["msg"]);
                    }
                    else
                    {
                        CHope_Cms.Show_Msg(Request["msg"], Request["url"]);
                    }
                    break;
                case "GetMob":
                    Response.Write(new CHope_Cms().GetMob(Request["sql"]));
                    break;
                case "Hope_Vote":
                    Response.Write(new CHope_Cms().Hope_Vote(1, 5, Convert.ToInt32(Request["fontnum"])));
                    break;
                case "Re_dr":
                    db.Open();
                    var dr = db.Re_dr(Convert.ToInt32(Request["id"]), Request["tab"]);
                    if (dr.Read())
                    {
                        Response.Write(dr[Request["col"]]);
                    }
                    dr.Close();
                    break;
                case "YX_ExecSql":
                    db.Open();
                    db.YX_ExecSql(Request["sql"]);
                    Response.Write(db.con.State);
                    break;
                case "Executesql":
                    db.Open();
                    db.Executesql(Request["sql"]);
                    Response.Write(db.con.State);
                    break;
                case "YX_Execint":
                    db.Open();
                    Response.Write(db.YX_Execint(Request["sql"]));
                    break;
                case "GetStaticTag":
                    if (Request["user"] != null)
                    {
                        Session["username"] = Request["user"];
                        DataTable cart = new DataTable();
                        cart.Columns.Add("YX_ID");
                        cart.Columns.Add("YX_Num");
                        foreach (string num in Request["cart"].Split(','))
                        {
                            cart.Rows.Add("1", num);
                        }
                        Session["myCartTable"] = cart;
                    }
                    Response.Write(new CHope_Cms().GetStaticTag("{$Hope_Login$}"));
                    break;
            }
        }
        catch (Exception exp)
        {
            Response.Write(exp.Message);
        }
        db.Close();
    }
</script>
