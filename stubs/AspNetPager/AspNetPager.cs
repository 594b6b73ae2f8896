// 替代 Wuqi.Webdiyer 的 AspNetPager.dll（AspNetPager 分页控件，NuGet 上取不到）：
// 只含页面用到的 RecordCount、PageSize、CurrentPageIndex（从 1 开始）和 PageChanging 事件。
// 显示 首页/上一页/页码/下一页/尾页 链接，点击后以页码为参数回发并引发 PageChanging。
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Wuqi.Webdiyer
{
    public class PageChangingEventArgs : EventArgs
    {
        private int newPageIndex;

        public PageChangingEventArgs(int newPageIndex)
        {
            this.newPageIndex = newPageIndex;
        }

        public int NewPageIndex
        {
            get { return newPageIndex; }
        }
    }

    public delegate void PageChangingEventHandler(object src, PageChangingEventArgs e);

    public class AspNetPager : WebControl, IPostBackEventHandler
    {
        public event PageChangingEventHandler PageChanging;

        public AspNetPager() : base(HtmlTextWriterTag.Div) { }

        public int RecordCount
        {
            get { object o = ViewState["RecordCount"]; return o == null ? 0 : (int)o; }
            set { ViewState["RecordCount"] = value; }
        }

        public int PageSize
        {
            get { object o = ViewState["PageSize"]; return o == null ? 10 : (int)o; }
            set { ViewState["PageSize"] = value; }
        }

        // 总页数，没有记录时也算 1 页
        private int PageCount
        {
            get { return Math.Max(1, (RecordCount + PageSize - 1) / PageSize); }
        }

        // 页码限制在 1 到总页数之间，设成 0 时按第 1 页算
        public int CurrentPageIndex
        {
            get { object o = ViewState["CurrentPageIndex"]; return Math.Max(1, Math.Min(o == null ? 1 : (int)o, PageCount)); }
            set { ViewState["CurrentPageIndex"] = value; }
        }

        /// <summary>
        /// Only PageChanging is raised, and CurrentPageIndex is left as it was, so the handler must
        /// assign e.NewPageIndex itself. The real AspNetPager also has a PageChanged event, which
        /// this stub lacks.
        /// </summary>
        public void RaisePostBackEvent(string eventArgument)
        {
            if (PageChanging != null)
                PageChanging(this, new PageChangingEventArgs(int.Parse(eventArgument)));
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            int current = CurrentPageIndex, count = PageCount;
            // 当前页前后各显示几个页码，最多 10 个
            int first = Math.Max(1, Math.Min(current - 4, count - 9));
            int last = Math.Min(count, first + 9);
            RenderLink(writer, "首页", 1, current > 1);
            RenderLink(writer, "上一页", current - 1, current > 1);
            for (int i = first; i <= last; i++)
                RenderLink(writer, i.ToString(), i, i != current);
            RenderLink(writer, "下一页", current + 1, current < count);
            RenderLink(writer, "尾页", count, current < count);
        }

        private void RenderLink(HtmlTextWriter writer, string text, int page, bool enabled)
        {
            if (enabled)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Href, Page.ClientScript.GetPostBackClientHyperlink(this, page.ToString()));
                writer.RenderBeginTag(HtmlTextWriterTag.A);
            }
            else
                writer.RenderBeginTag(HtmlTextWriterTag.Span);
            writer.Write(text);
            writer.RenderEndTag();
            writer.Write(" ");
        }
    }
}
