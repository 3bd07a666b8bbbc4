using System;
using System.Text;
using System.Web;
using Base.Fun;
using Base.Time;
using Web.Language;

namespace Web.UI.Admin
{
    /// <summary>
    /// Default 默认类
    /// </summary>
    public class Default
    {
        #region 页面初始化事件
        /// <summary>
        /// The returned script calls WinSizeFun, SetoncontextmenuOn, SetoncontextmenuOff,
        /// UserLogin, LoadWindow, AutoTask and the jQuery jclock plugin, all of which must exist on
        /// the page before it runs.
        /// </summary>
        public static string View(bool UserLogin)
        {
            StringBuilder MainPageJs = new StringBuilder();
            MainPageJs.Append("<script type=\"text/javascript\">");
            MainPageJs.Append("    var fenlerexCheckUnload = true;");
            MainPageJs.Append("    window.onbeforeunload = function() {");
            MainPageJs.Append("        var Url = top.location.href;");
            // The unload warning is skipped when fenlerexCheckUnload is false or the top-level URL
            // contains javascript:void(0). The localized text is placed as it is inside a
            // double-quoted JavaScript string.
            MainPageJs.Append("        if (fenlerexCheckUnload && Url.indexOf(\"javascript:void(0)\") == -1)");
            MainPageJs.Append("            return (\"" + Web.Language.Language.getKeyValue("CMS退出提示") + "\");");
            MainPageJs.Append("    };");
            // Globals for the layout code; WinSizeFun is called once on document ready and again
            // on every window resize.
            MainPageJs.Append("    var Wh = 0,Ww = 0,LeftH = 70,RightH = 70,RightW = 218;");
            MainPageJs.Append("    $(document).ready(function() {");
            MainPageJs.Append("        $(document).delegate(\":text, :password, textarea\", \"blur\", SetoncontextmenuOff);");
            MainPageJs.Append("        $(document).delegate(\":text, :password, textarea\", \"focus\", SetoncontextmenuOn);");
            MainPageJs.Append("        $(\"#WinLoadViewWait\").hide();");
            MainPageJs.Append("        var sycmswindow = $(window);");
            MainPageJs.Append("        WinSizeFun(sycmswindow.get(0));");
            MainPageJs.Append("        sycmswindow.resize(function() {");
            MainPageJs.Append("            WinSizeFun(this);");
            MainPageJs.Append("        });");
            MainPageJs.Append("        $('.Ttime').jclock({ withDate: true, withWeek: true });");
            // A user who is not logged in gets UserLogin(1) on document ready; a logged-in user
            // gets LoadWindow() instead.
            if (!UserLogin)
            {
                MainPageJs.Append("        UserLogin(1);");
            }
            else
            {
                MainPageJs.Append("        LoadWindow();");
            }
            MainPageJs.Append("    });");
            MainPageJs.Append("    var UseerNameMessage = $(\"#UseerNameMessage\");");
            MainPageJs.Append("    var UseerNameMessageTime = null;");
            MainPageJs.Append("    $(\"#UseerNameMessageButton\").bind(\"mouseover\", function () {");
            // Hovering the button raises the message panel to z-index 90000 when it sits below 10.
            // Leaving the panel starts a 2000 ms timer that sets it back to 1, and hovering the
            // panel again clears that timer.
            MainPageJs.Append("        var Index = parseInt(UseerNameMessage.css('z-index'));");
            MainPageJs.Append("        if (Index < 10)");
            MainPageJs.Append("        {");
            MainPageJs.Append("            UseerNameMessage.css(\"z-index\", \"90000\");");
            MainPageJs.Append("        }");
            MainPageJs.Append("    });");
            MainPageJs.Append("    UseerNameMessage.bind(\"mouseout\", function ()");
            MainPageJs.Append("    {");
            MainPageJs.Append("        if (UseerNameMessageTime != null)");
            MainPageJs.Append("        {");
            MainPageJs.Append("            clearTimeout(UseerNameMessageTime);");
            MainPageJs.Append("        }");
            MainPageJs.Append("        UseerNameMessageTime = setTimeout(function () {UseerNameMessageTime=UseerNameMessage.css(\"z-index\", \"1\");}, 2000);");
            MainPageJs.Append("    }).bind(\"mouseover\",function()");
            MainPageJs.Append("    {");
            MainPageJs.Append("        if (UseerNameMessageTime != null)");
            MainPageJs.Append("        {");
            MainPageJs.Append("            clearTimeout(UseerNameMessageTime);");
            MainPageJs.Append("        }");
            MainPageJs.Append("    });");
            // AutoTask runs as soon as the script is parsed, not on document ready.
            MainPageJs.Append("    AutoTask();");
            MainPageJs.Append("</script>");
            return MainPageJs.ToString();
        }
        #endregion

        #region 获取页面加载提示字段
        /// <summary>
        /// 获取页面加载提示字段
        /// </summary>
        /// <returns></returns>
        public static string LoadView()
        {
            // Two language entries joined by two HTML line breaks.
            return Web.Language.Language.getKeyValue("页面加载") + "<br><br>" + Web.Language.Language.getKeyValue("VelbeVio");
        }
        #endregion

        #region 获取SyCMS版权信息
        /// <summary>
        /// 获取SyCMS版权信息
        /// </summary>
        /// <returns></returns>
        public static string CopyRight()
        {
            // The language entry goes through HttpUtility.UrlDecode, so %xx sequences and plus
            // signs in it come out as characters and spaces.
            return  HttpUtility.UrlDecode(Web.Language.Language.getKeyValue("版权"));
        }
        #endregion


    }


}
