// 替代 AjaxControlToolkit.dll 的 FilteredTextBoxExtender（NuGet 上取不到）：
// 只含页面用到的 TargetControlID、FilterType、ValidChars；在目标文本框上注册一段脚本，
// 输入时去掉不允许的字符。用 ScriptManager 注册，UpdatePanel 局部回发后也会重新挂上。
using System;
using System.Web;
using System.Web.UI;

namespace AjaxControlToolkit
{
    [Flags]
    public enum FilterTypes
    {
        Custom = 1,
        Numbers = 2,
        UppercaseLetters = 4,
        LowercaseLetters = 8
    }

    public class FilteredTextBoxExtender : Control
    {
        /// <summary>
        /// Only these three properties exist here, but the toolkit's extender also offers
        /// FilterMode with InvalidChars, so a blacklist filter cannot be set on this stub.
        /// </summary>
        public string TargetControlID { get; set; }
        public FilterTypes FilterType { get; set; }
        public string ValidChars { get; set; }

        public FilteredTextBoxExtender()
        {
            FilterType = FilterTypes.Custom;
            ValidChars = "";
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            string ok = "";
            if ((FilterType & FilterTypes.Numbers) != 0) ok += "0123456789";
            if ((FilterType & FilterTypes.LowercaseLetters) != 0) ok += "abcdefghijklmnopqrstuvwxyz";
            if ((FilterType & FilterTypes.UppercaseLetters) != 0) ok += "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            if ((FilterType & FilterTypes.Custom) != 0) ok += ValidChars;
            Control target = NamingContainer.FindControl(TargetControlID);
            // 按键时拦下不允许的字符；粘贴等其它输入在 input 事件里把它们删掉
            string script = "(function(){var el=document.getElementById('" + target.ClientID + "'),ok='"
                + HttpUtility.JavaScriptStringEncode(ok) + "';if(!el)return;"
                + "el.onkeypress=function(e){e=e||window.event;var c=e.which==null?e.keyCode:e.which;"
                + "return !c||c<32||e.ctrlKey||e.metaKey||ok.indexOf(String.fromCharCode(c))>=0;};"
                + "el.oninput=function(){var v=el.value,r='';for(var i=0;i<v.length;i++)if(ok.indexOf(v.charAt(i))>=0)r+=v.charAt(i);"
                + "if(r!=v)el.value=r;};})();";
            ScriptManager.RegisterStartupScript(this, typeof(FilteredTextBoxExtender), ClientID, script, true);
        }
    }
}
