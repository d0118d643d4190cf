/*
 * Renders the page's own markup into a string, then runs it through three CHope_Cms replacements
 * before writing the result to the response.
 */
using System;
using System.IO;
using System.Web.UI;

namespace DrabeTra
{
    /// <summary>
    /// 页面基类：页面本身的标记就是模板
    /// </summary>
    public class Hope_Page : Page
    {
        /// <summary>
        /// 替换模板的标签后输出
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            StringWriter template = new StringWriter();
            base.Render(new HtmlTextWriter(template));
            CHope_Cms cms = new CHope_Cms();
            if (Request["ClassId"] != null)
            {
                cms._ClassID = Convert.ToInt32(Request["ClassId"]);
            }
            // The innermost call runs first: ReplaceHtmlTag, then GetUserTag, then GetStaticTag.
            writer.Write(cms.GetStaticTag(cms.GetUserTag(cms.ReplaceHtmlTag(template.ToString()))));
        }
    }
}
