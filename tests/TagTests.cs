/*
 * Each test writes a page with one tag and chosen arguments, or loads a stock page, and checks
 * what the tag puts in the HTML or the headers.
 */
using Xunit;

namespace DrabeTra.Tests
{
    /// <summary>
    /// Tags that read their arguments and columns: a news box's class and hot flag, the search's page size
    /// and description length, the friend links, and the recently viewed box on a first visit.
    /// </summary>
    [Collection("site")]
    public class TagTests
    {
        private readonly SiteFixture site;

        public TagTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void NewsBoxWithAClassAndHotOnlyListsThatClassHotNews()
        {
            // The fourth argument 1 picks news class 1 and the fifth argument 1 keeps hot news
            // only. With class 2 and no hot flag, the same tag lists the other class's news.
            site.Page("HotNews.aspx", "{#Hope_News*1,5,20,1,1,0#}");
            string box = site.Get("HotNews.aspx").Body;
            Assert.Contains("公司热点消息", box);
            Assert.DoesNotContain("商城开业大吉", box);
            Assert.DoesNotContain("行业热点消息", box);
        }

        [Fact]
        public void SearchTakesItsPageSizeAndItsDescriptionLength()
        {
            site.Page("SearchTwo.aspx", "{#Hope_ShowSearch*2,5#}");
            string results = site.Get("SearchTwo.aspx?btn=sk&SearchKind=1&SearchText=%E6%89%8B").Body;
            Assert.Contains("每页显示2条记录", results);
            // Page size 2 and description length 5 give five characters of the description, then
            // seven dots.
            Assert.Contains("这是一款续.......", results);
            Assert.DoesNotContain("平板电脑", results);
        }

        [Fact]
        public void FriendLinkLeadsToItsUrlAroundItsLogo_AndHidesUncheckedOnes()
        {
            string home = site.Get("Default.aspx").Body;
            Assert.Contains("<a href=http://friend.example/><img alt=友好网站 border=0 src='images/friend.gif'", home);
            Assert.DoesNotContain("hidden.example", home);
        }

        [Fact]
        public void FirstVisitWithoutTheCookieShowsAnEmptyBoxAndSetsIt()
        {
            foreach (string page in new[] { "Default.aspx", "ShowPro.aspx" })
            {
                Reply first = site.Get(page);
                Assert.DoesNotContain("Object reference not set", first.Body);
                // Without the showpro cookie the page must not fail, and must set the cookie to 0.
                Assert.Contains("showpro=0", first.Header("Set-Cookie"));
            }
        }
    }
}
