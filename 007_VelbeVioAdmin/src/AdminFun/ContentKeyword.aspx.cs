/*
 * Returns keywords extracted from the posted text of the model's source fields, as plain text.
 * Only logged-in requests from this site get an answer; any other request gets an empty response.
 */
using System;
using System.Text;
using Base.Fun;
using Web.UI.Admin.Manager;

namespace VelbeVio.Admin.AdminFun
{
    /// <summary>
    /// 手动获取关键词：从提交的表单中按关键词字段设置的来源（标题，type含2为多行文本，含3为编辑器）提取关键词，
    /// num为关键词最大个数，minsize为最小长度，提取方式与Arti/Add_KeyWords相同
    /// </summary>
    public class ContentKeyword : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //不为本地访问或没有登录
            if (!fun.IsSelfRefer() || !Users.CheckLogin())
            {
                Response.End();
                return;
            }
            //参数在地址栏，表单中可能有同名（如Type）的字段
            string ModelID = Fetch.get("modelId");
            if (fun.pnumeric(ModelID))
            {
                string nSourceField = Fetch.get("type");
                int nMaxNum = Int32.Parse(fun.IsZero(Fetch.get("num")));
                // A num of 0 or less falls back to 10 keywords, and a minsize of 0 or less falls
                // back to 2 just below.
                nMaxNum = nMaxNum <= 0 ? 10 : nMaxNum;
                int nRestrictType = Int32.Parse(fun.IsZero(Fetch.get("minsize")));
                nRestrictType = nRestrictType <= 0 ? 2 : nRestrictType;
                StringBuilder con = new StringBuilder();
                foreach (Web.Model.Admin.Content.Model_Field ee in Web.UI.Admin.System.ContentKeyword.SourceFields(ModelID, nSourceField))
                {
                    // Each field is read from the form key FieldName_ModelID, for example Title_3
                    // for field Title of model 3. HTML is stripped and each field goes on its own
                    // line.
                    con.Append(fun.FNoSql(fun.StripHtml(Fetch.post(ee.FieldName + "_" + ModelID))) + "\r\n");
                }
                Response.Write(Web.UI.Admin.System.ContentKeyword.GetKeyWord(con.ToString(), nMaxNum, nRestrictType));
            }
            Response.End();
        }
    }
}
