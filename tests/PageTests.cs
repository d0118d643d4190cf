/*
 * Each test requests stock pages, or pages it writes with SiteFixture.Page, and looks for known
 * text from the test rows in the HTML, the status or the Location header. Posts change the shared
 * database, so the guestbook count checks only rows with their own titles.
 */
using System;
using System.Net;
using Xunit;

namespace DrabeTra.Tests
{
    /// <summary>
    /// The site's pages, requested over HTTP as a visitor would, on the tests' own rows.
    /// </summary>
    [Collection("site")]
    public class PageTests
    {
        private readonly SiteFixture site;

        public PageTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Search(string text, int kind)
        {
            // btn=sk marks a search request, and SearchKind 1 looks in products while 2 looks in
            // news, as the tests below use them. The text is escaped so Chinese characters and
            // symbols survive the URL.
            return "?btn=sk&SearchKind=" + kind + "&SearchText=" + Uri.EscapeDataString(text);
        }

        [Fact]
        public void HomePageShowsSettingsNewsAndProductWithShopPrice()
        {
            string home = site.Get("Default.aspx").Body;
            Assert.Contains("<title>易购商城</title>", home);
            Assert.Contains("商城开业大吉", home);
            Assert.Contains("测试手机", home);
            Assert.Contains("商城价:￥85元", home);
            Assert.True(home.IndexOf("公司热点消息") < home.IndexOf("商城开业大吉"), "the latest news come first");
        }

        [Fact]
        public void ProductListShowsTheClassPricedWithPager_AndAnEmptyClass()
        {
            // ClassId reaches the tag code through Hope_Page, which sets cms._ClassID from it
            // before rendering.
            string list = site.Get("Productlist_1.aspx?ClassId=2").Body;
            Assert.Contains("测试手机", list);
            Assert.Contains("商城价:￥180元", list);
            Assert.DoesNotContain("平板电脑", list);
            Assert.Contains("共有记录2条", list);
            // Class 3 has no products, so the list shows its empty message.
            Assert.Contains("无相关产品！", site.Get("Productlist_1.aspx?ClassId=3").Body);
        }

        [Fact]
        public void NewsListShowsAllCheckedNews_OrOneClass()
        {
            string all = site.Get("Show_ModeNews.aspx").Body;
            Assert.Contains("商城开业大吉", all);
            Assert.Contains("行业热点消息", all);
            Assert.DoesNotContain("未审核的新闻", all);
            Assert.True(all.IndexOf("公司热点消息") < all.IndexOf("商城开业大吉"), "the latest news come first");
            string one = site.Get("Show_ModeNews.aspx?ClassId=2").Body;
            Assert.Contains("行业热点消息", one);
            Assert.DoesNotContain("商城开业大吉", one);

            site.Page("NewsKind.aspx", "{#Hope_PageNews*1,30,0,0,kind#}");
            // The apostrophe in kind must reach the next-page link percent-encoded as %27, and
            // must not appear raw anywhere on the page.
            string paged = site.Get("NewsKind.aspx?kind=" + Uri.EscapeDataString("it's")).Body;
            Assert.Contains("<a href='?startnum=1&kind=it%27s'>下一页</a>", paged);
            Assert.DoesNotContain("it's", paged);
        }

        [Fact]
        public void GuestbookStoresAndListsAPost_AndRefusesAnEmptyContent()
        {
            // Passing form fields makes Get send a POST.
            Reply posted = site.Get("Messages.aspx", null, ("lyname", "赵六"), ("lysubject", "何时发货"), ("content", "<b>请尽快发货</b>"), ("lyphone", "13900000000"), ("go", "1"));
            Assert.Contains("留言成功", posted.Body);
            Assert.Equal("赵六|13900000000", site.Sqlite("select YX_LyUser, YX_LyTel from YX_LY where YX_LyTitle='何时发货';"));
            // The list shows the content's markup as stored, unlike the name and subject checked
            // below.
            Assert.Contains("<b>请尽快发货</b>", site.Get("Messages.aspx").Body);

            string subject = "关于<手机>的问题：请问下单以后大概几天能到";
            // The content is 600 characters plus a leading <b>. It is stored whole, but the list
            // shows only its first 200 characters (the <b> and 197 more), followed by seven dots.
            string content = "<b>" + new string('长', 600);
            site.Get("Messages.aspx", null, ("lyname", "<i>小明</i>"), ("lysubject", subject), ("content", content), ("lyemail", "xiaoming.zhang@example.com"), ("go", "1"));
            Assert.Equal(subject + "|" + content + "|xiaoming.zhang@example.com", site.Sqlite("select YX_LyTitle, YX_LyContent, YX_LyEmail from YX_LY where YX_LyUser='<i>小明</i>';"));
            string listed = site.Get("Messages.aspx").Body;
            // The name and subject are HTML-encoded in the list and on the home page.
            Assert.Contains("[&lt;i&gt;小明&lt;/i&gt;]", listed);
            Assert.Contains("关于&lt;手机&gt;的问题", listed);
            Assert.Contains("<b>" + new string('长', 197) + ".......</b>", listed);
            Assert.Contains("关于&lt;手机&gt;的问题", site.Get("Default.aspx").Body);

            // An empty content is refused and no row is written.
            Reply empty = site.Get("Messages.aspx", null, ("lyname", "赵六"), ("lysubject", "空的内容"), ("content", ""), ("go", "1"));
            Assert.Contains("请填写完整信息！", empty.Body);
            Assert.Equal("0", site.Sqlite("select count(*) from YX_LY where YX_LyTitle='空的内容';"));
        }

        [Fact]
        public void SearchFindsProductsOrNews_SaysNoMatch_AndSendsAnEmptyRequestHome()
        {
            string products = site.Get("Search.aspx" + Search("手", 1)).Body;
            Assert.Contains("测试手机", products);
            Assert.Contains("平板电脑", products);
            // The pager counts all three matching products.
            Assert.Contains("共有记录3条", products);
            string news = site.Get("Search.aspx" + Search("热点", 2)).Body;
            Assert.Contains("公司热点消息", news);
            Assert.DoesNotContain("商城开业大吉", news);
            Assert.Contains("对不起！没有你查询的信息！", site.Get("Search.aspx" + Search("没有这个", 1)).Body);
            Reply empty = site.Get("Search.aspx");
            // The client does not follow redirects, so the 302 and its Location header are seen
            // directly.
            Assert.Equal(HttpStatusCode.Found, empty.Status);
            Assert.EndsWith("Default.aspx", empty.Response.Headers.Location.ToString());
        }

        [Fact]
        public void OrderSearchShowsAnOrderAndItsGoods_SaysUnknown_AndSendsANumberlessRequestHome()
        {
            string found = site.Get("OrderSearch.aspx?orderNo=20261201001").Body;
            Assert.Contains("张三", found);
            Assert.Contains("SB002", found);
            Assert.Contains("对不起！没有你要查询的订单号相关信息！", site.Get("OrderSearch.aspx?orderNo=123").Body);
            // A number with no matching order gets the message, while a non-numeric or missing
            // orderNo is redirected instead.
            Assert.Equal(HttpStatusCode.Found, site.Get("OrderSearch.aspx?orderNo=abc").Status);
            Assert.Equal(HttpStatusCode.Found, site.Get("OrderSearch.aspx").Status);
        }

        [Fact]
        public void HelpShowsTheFirstEntry_OrTheOneNamed_WithTheList()
        {
            string first = site.Get("Help.aspx").Body;
            Assert.Contains("先选商品再下订单", first);
            // Each entry in the list links to ?help= with its id, and without help the first entry
            // is shown.
            Assert.Contains("<a href=?help=2>配送方式</a>", first);
            string second = site.Get("Help.aspx?help=2").Body;
            Assert.Contains("快递送货上门", second);
            Assert.DoesNotContain("先选商品再下订单", second);
        }

        [Fact]
        public void RecentlyViewedShowsTheProductsOfTheCookie()
        {
            // The cookie lists product ids 1 and 3, each followed by a comma, and only those
            // products are expected on the page.
            string viewed = site.Get("ShowPro.aspx", "showpro=1,3,").Body;
            Assert.Contains("测试手机", viewed);
            Assert.Contains("平板电脑", viewed);
            Assert.DoesNotContain("智能手表", viewed);

            site.Page("ViewedOne.aspx", "{#Hope_PageShowPro*1,1,20#}");
            // With startnum=1 and three ids in the cookie, the pager still counts all three.
            Assert.Contains("共有记录3条", site.Get("ViewedOne.aspx?startnum=1", "showpro=1,2,3,").Body);
        }

        [Fact]
        public void CustomTagShowsItsOwnHtml_AndOneWithoutARowStaysAsWritten()
        {
            // A user tag is replaced by the HTML of its row, and a tag whose row is missing stays
            // in the page as written.
            site.Page("UserTag.aspx", "{$Hope_User_Notice$}\n{$Hope_User_Missing$}");
            string page = site.Get("UserTag.aspx").Body;
            Assert.Contains("<p class=\"notice\">元旦全场包邮</p>", page);
            Assert.DoesNotContain("{$Hope_User_Notice$}", page);
            Assert.Contains("{$Hope_User_Missing$}", page);
        }

        [Fact]
        public void TwoTagsOnOneLineAreEachReplaced()
        {
            // Two {#…#} tags share the first line and the same user tag appears twice on the
            // second; no copy may be left unreplaced.
            site.Page("TwoTags.aspx", "{#Hope_News*1,5,20,2,0,0#} {#Hope_HelpKind*4,20#}\n{$Hope_User_Notice$} {$Hope_User_Notice$}");
            string page = site.Get("TwoTags.aspx").Body;
            Assert.Contains("行业热点消息", page);
            Assert.Contains("配送方式", page);
            Assert.DoesNotContain("{$Hope_User_Notice$}", page);
        }
    }
}
