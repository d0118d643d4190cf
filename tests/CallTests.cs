/*
 * Each test sends a call name and its arguments to YX_Calls.aspx through the shared SiteFixture.
 * It then checks the trimmed body, or what the call left in the database or App_Data. Every class
 * in the site collection uses one database, so rows written by a test stay for later tests.
 */
using System.IO;
using Xunit;

namespace DrabeTra.Tests
{
    /// <summary>
    /// The public calls that no page of this code makes, made by the test-only page YX_Calls.aspx.
    /// </summary>
    [Collection("site")]
    public class CallTests
    {
        private readonly SiteFixture site;

        public CallTests(SiteFixture site)
        {
            this.site = site;
        }

        private string Call(string query)
        {
            // The query starts with the call name and goes on with &name=value arguments; trimming
            // drops the whitespace around the page's output.
            return site.Get("YX_Calls.aspx?call=" + query).Body.Trim();
        }

        [Fact]
        public void UpdateUserSetsTheLoginCountAndTime()
        {
            Call("UpdateUser&nums=5&time=2026-12-10%2008:00:00&user=7");
            // The sqlite3 shell prints columns joined by |, so the two columns come back as one
            // string.
            Assert.Equal("5|2026-12-10 08:00:00", site.Sqlite("select YX_LoginNum, YX_LoginTime from YX_UserInfo where YX_UserID=7;"));
        }

        [Fact]
        public void SetAspxWritesTheFile_OrAlertsThatItCouldNot()
        {
            Call("SetAspx&file=page.htm&text=%3Cp%3E%E9%9D%99%E6%80%81%3C/p%3E");
            Assert.Equal("<p>静态</p>", File.ReadAllText(Path.Combine(site.Root, "App_Data", "page.htm")));
            // With nodir/ in the path the write is expected to fail, and the call answers with the
            // alert instead.
            Assert.Contains("<script>alert(\"写入失败\");history.back();</script>", Call("SetAspx&file=nodir/page.htm&text=x"));
        }

        [Fact]
        public void ShowMsgAlertsAndGoesBack_OrToTheUrl()
        {
            Assert.Contains("<script>alert(\"已保存\");history.back();</script>", Call("Show_Msg&msg=%E5%B7%B2%E4%BF%9D%E5%AD%98"));
            Assert.Contains("<script>alert(\"已保存\");location.href='Default.aspx';</script>", Call("Show_Msg&msg=%E5%B7%B2%E4%BF%9D%E5%AD%98&url=Default.aspx"));
        }

        [Fact]
        public void GetMobReadsTheFirstRowsContent_OrNothing()
        {
            Assert.Equal("手机版首页", Call("GetMob&sql=select%20*%20from%20YX_MobCms%20where%20YX_ID=1"));
            // No row has YX_ID 9, so the body is empty.
            Assert.Equal("", Call("GetMob&sql=select%20*%20from%20YX_MobCms%20where%20YX_ID=9"));
        }

        [Fact]
        public void GuestbookSummaryCutsShownMessagesAndLinksTheGuestbook()
        {
            // The inserted content holds double quotes, which must come back as &quot; inside the
            // title attribute.
            site.Sqlite("INSERT INTO YX_LY (YX_LyUser, YX_LyTitle, YX_LyContent, YX_LyTime) VALUES ('钱七', '好评', '他说\"很好\"', '2026-12-04 10:00:00');");
            string summary = Call("Hope_Vote&fontnum=4");
            Assert.Contains("href=\"YX_Vote.aspx\">上周买的</A>", summary);
            Assert.Contains("<A title=\"他说&quot;很好&quot;\"", summary);
            Assert.DoesNotContain("这条留言不显示", summary);
        }

        [Fact]
        public void YX_sqlReadsARowRunsStatementsCountsAndReportsABadStatement()
        {
            Assert.Equal("商城开业大吉", Call("Re_dr&id=1&tab=YX_News&col=YX_NewsTitle"));
            // Both statements succeed, and the body is the connection's state afterwards, so
            // Closed and Open show which call closes its connection.
            Assert.Equal("Closed", Call("YX_ExecSql&sql=update%20YX_Inves%20set%20YX_InvesName='服务'%20where%20YX_ID=2"));
            Assert.Equal("服务", site.Sqlite("select YX_InvesName from YX_Inves where YX_ID=2;"));
            Assert.Equal("Open", Call("Executesql&sql=update%20YX_Inves%20set%20YX_InvesName='物流'%20where%20YX_ID=2"));
            Assert.Equal("物流", site.Sqlite("select YX_InvesName from YX_Inves where YX_ID=2;"));
            Assert.Equal("2", Call("YX_Execint&sql=select%20count(*)%20from%20YX_Inves"));
            // 40000 is above the 16-bit range, so this checks that a larger scalar comes back
            // whole.
            Assert.Equal("40000", Call("YX_Execint&sql=select%2040000"));
            Assert.Equal("执行数据库操作错误", Call("Executesql&sql=selct%20nothing"));
        }

        [Fact]
        public void LoginTagShowsTheSignedInVisitorAndCartCount_OrTheLoginFragment()
        {
            Assert.Equal("<a href=\"Login.aspx\">请登录</a>", Call("GetStaticTag"));
            // cart=2,3 is expected to show 5 items, so the count adds the listed numbers: 2 + 3.
            Assert.Equal("欢迎 zhangsan <a href=\"Basket.aspx?mode=view\" title=\"查看我的购物车\">共有 5件商品</a>", Call("GetStaticTag&user=zhangsan&cart=2,3"));
        }
    }
}
