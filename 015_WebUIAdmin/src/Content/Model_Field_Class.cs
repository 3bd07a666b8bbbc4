/*
 * Builds the admin tab bar HTML for a content model layout, and moves its tab list (field classes)
 * between an XML description and the business layer. ReadClassViewString and ReadClass read stored
 * classes only when the layout ID is numeric. When no classes are stored, both fall back to the
 * same two default tabs, Basic Info and Advanced Settings. Save replaces every stored class of a
 * layout with those parsed from XML. SaveView parses XML the same way but only returns the list.
 */
namespace Web.UI.Admin.Content
{
    using System;
    using global::System.Data;
    using Base;
    using Base.Xml;
    using Web.BLL.Admin.Content;
    using Web.Model.Admin.Content;
    using Web.UI.Admin.Manager;
    using Web.Language;
    using global::System.Collections.Generic;
    using global::System.Text;

    public class Model_Field_Class
    {
        /// <summary>
        /// Returns the HTML tab strip for a layout. Tabs are numbered from 0 in list order, and
        /// each tab's click passes its index and the total tab count to ShowArtiBar so the client
        /// can switch between them.
        /// </summary>
        public static string ReadClassViewString(Web.Model.Admin.Content.Model_Layout mlModel)
        {
            Web.BLL.Admin.Content.Model_Field_Class BLLModel_Field_Class = new Web.BLL.Admin.Content.Model_Field_Class();
            List<Web.Model.Admin.Content.Model_Field_Class> mLstmfclClass = new List<Web.Model.Admin.Content.Model_Field_Class>();

            //检查ID
            if (Base.Fun.fun.pnumeric(mlModel.ID))
            {
                // A non-numeric or empty ID skips the read, so the empty list leads to the default
                // tabs below.
                mLstmfclClass = BLLModel_Field_Class.ReadClass(mlModel.ID);
            }

            StringBuilder sbTmp = new StringBuilder();
            // Only system layouts get the role selector (0 means global), the hidden window size
            // and move values, and the setup icon.
            if (Model_Layout.IsSystemLayout(mlModel.Type))
            {
                sbTmp.Append("<span style=\"float:right;padding:5px 10px 0 0;\"><select name=\"roleid\" id=\"layoutroleid\" style=\"width:150px;\"><option value=\"0\">" + Language.getKeyValue("【全局】") + "</option>" + Roles.GetOptionList(mlModel.RoleID) + "</select></span>");
                sbTmp.Append("<span style=\"float:right;padding:12px 10px 0 0;\">");
                sbTmp.Append("<input type=\"hidden\" value=\"" + mlModel.WinHeight + "\" name=\"winheight\" id=\"winheight\"/>");
                sbTmp.Append("<input type=\"hidden\" value=\"" + mlModel.WinWidth + "\" name=\"winwidth\" id=\"winwidth\"/>");
                sbTmp.Append("<input type=\"hidden\" value=\"" + mlModel.WinMove + "\" name=\"winmove\" id=\"winmove\"/>");
                sbTmp.Append("<img src=\"images/icon/example.png\" style=\"cursor:pointer\" onclick=\"diagTabSetup();\" />");
                sbTmp.Append("</span>");
            }
            // The add-tab icon is appended for every layout type.
            sbTmp.Append("<span style=\"float:right;padding:12px 10px 0 0;\"><img src=\"images/icon/addNew.png\" style=\"cursor:pointer\" onclick=\"diagTabCreate();\" /></span>");
            int intTmp = 0;
            //显示字段的列表 
            if (mLstmfclClass.Count > 0)
            {
                foreach (Web.Model.Admin.Content.Model_Field_Class mfcClassItem in mLstmfclClass)
                {
                    // The first tab carries class "dq", which marks it as the current tab. The
                    // title is HTML-encoded. Only classes whose IsSys is "0" get a delete icon.
                    // For example, with three classes the ids are itemLink_Layout_0 to
                    // itemLink_Layout_2, and each tab calls ShowArtiBar(i,3,'_Layout_').
                    sbTmp.Append("<a href=\"\" id=\"itemLink_Layout_" + intTmp + "\" onclick=\"return false;\"" + (intTmp == 0 ? " class=\"dq\"" : "") + "><img src=\"images/tab/modi.png\" style=\"margin-right:5px;\" onclick=\"return diagTabModi(this);\" alt=\"" + Language.getKeyValue("修改") + "\" valign=\"middle\" /><span onclick=\"ShowArtiBar(" + intTmp + "," + mLstmfclClass.Count + ",'_Layout_');\">" + global::System.Web.HttpUtility.HtmlEncode(mfcClassItem.Title) + "</span>" + (mfcClassItem.IsSys.Equals("0") ? "<img src=\"images/tab/Del.png\" style=\"margin-left:5px;\" alt=\"" + Language.getKeyValue("删除") + "\" onclick=\"return diagTabDel(this);\" valign=\"middle\" />" : "") + "</a>");
                    intTmp++;
                }
            }
            else
            {
                //第一次配置时 初始化 主字段和高级设置两个栏目
                sbTmp.Append("<a href=\"\" id=\"itemLink_Layout_0\" onclick=\"return false;\" style=\"margin-right:5px;\" class=\"dq\"><img src=\"images/tab/modi.png\" style=\"margin-right:5px;\" onclick=\"return diagTabModi(this);\" alt=\"" + Language.getKeyValue("修改") + "\" valign=\"middle\" /><span onclick=\"ShowArtiBar(0,2,'_Layout_');\">" + Language.getKeyValue("基本信息") + "</span></a>");
                // Of the two default tabs, only Advanced Settings gets a delete icon, so Basic
                // Info cannot be removed from the bar.
                sbTmp.Append("<a href=\"\" id=\"itemLink_Layout_1\" onclick=\"return false;\" style=\"margin-right:5px;\"><img src=\"images/tab/modi.png\" style=\"margin-right:5px;\" onclick=\"return diagTabModi(this);\" alt=\"" + Language.getKeyValue("修改") + "\" valign=\"middle\" /><span onclick=\"ShowArtiBar(1,2,'_Layout_');\">" + Language.getKeyValue("高级设置") + "</span><img src=\"images/tab/Del.png\" style=\"margin-left:5px;\" alt=\"" + Language.getKeyValue("删除") + "\" onclick=\"return diagTabDel(this);\" valign=\"middle\" /></a>");
            }
            return sbTmp.ToString();
        }

        //读得 布局 LayoutID 的分类 内容
        public static List<Web.Model.Admin.Content.Model_Field_Class> ReadClass(string Type, string ClassID, string ModelID, string LayoutID)
        {
            List<Web.Model.Admin.Content.Model_Field_Class> mLstmfclClass = new List<Web.Model.Admin.Content.Model_Field_Class>();
            // Stored classes are read only for a numeric LayoutID. Otherwise the defaults below
            // are returned, still tagged with that LayoutID.
            if (Base.Fun.fun.pnumeric(LayoutID))
            {
                Web.BLL.Admin.Content.Model_Field_Class BLLModel_Field_Class = new Web.BLL.Admin.Content.Model_Field_Class();
                mLstmfclClass = BLLModel_Field_Class.ReadClass(LayoutID);
            }
            if (mLstmfclClass.Count == 0)
            {
                // These two entries match what Save builds for a two-name XML: with count 2, i=0
                // gives ("1",…,"1") and i=1 gives ("0",…,"0").
                mLstmfclClass.Add(new Web.Model.Admin.Content.Model_Field_Class("1", Language.getKeyValue("基本信息"), "1", LayoutID));
                mLstmfclClass.Add(new Web.Model.Admin.Content.Model_Field_Class("0", Language.getKeyValue("高级设置"), "0", LayoutID));
            }

            return mLstmfclClass;
        }

        /// <summary>
        /// Passes LayoutID straight to the business layer. Unlike Save, it does not first check
        /// that the ID is numeric.
        /// </summary>
        public static void Del_ID(string LayoutID)
        {
            Web.BLL.Admin.Content.Model_Field_Class BLLModel_Field_Class = new Web.BLL.Admin.Content.Model_Field_Class();
            BLLModel_Field_Class.Del_ID(LayoutID);
        }

        public static void Save(string LayoutID, string ModelString)
        {
            Web.BLL.Admin.Content.Model_Field_Class BLLModel_Field_Class = new Web.BLL.Admin.Content.Model_Field_Class();
            // With a non-numeric LayoutID, nothing is deleted and the XML is not parsed.
            if (Base.Fun.fun.pnumeric(LayoutID))
            {
                //先删除原有的 记录
                BLLModel_Field_Class.Del_ID(LayoutID);

                //增加
                XmlHelper xh = new XmlHelper("", ModelString);
                // Each ModelLayout/Title/Name node becomes one class. Because the old records were
                // deleted first, zero nodes leaves the layout with no stored classes.
                int count = xh.GetNodeListLength("ModelLayout/Title/Name");
                for (int i = 0; i < count; i++)
                {
                    // The first argument counts down, so three names get "2","1","0" in document
                    // order. The third argument is "1" only for the first name.
                    BLLModel_Field_Class.Insert(new Web.Model.Admin.Content.Model_Field_Class((count - i - 1).ToString(), xh.GetValue("ModelLayout/Title/Name", i), (i == 0 ? "1" : "0"), LayoutID));
                }
                // Dispose is reached only if no call in the loop throws.
                xh.Dispose();
            }
        }

        /// <summary>
        /// Uses the same XML-to-class mapping as Save but stores nothing, and it does not check
        /// that LayoutID is numeric.
        /// </summary>
        public static List<Web.Model.Admin.Content.Model_Field_Class> SaveView(string LayoutID, string ModelString)
        {
            List<Web.Model.Admin.Content.Model_Field_Class> mLstmfclClass = new List<Web.Model.Admin.Content.Model_Field_Class>();
            Web.BLL.Admin.Content.Model_Field_Class BLLModel_Field_Class = new Web.BLL.Admin.Content.Model_Field_Class();
            //增加
            XmlHelper xh = new XmlHelper("", ModelString);
            int count = xh.GetNodeListLength("ModelLayout/Title/Name");
            for (int i = 0; i < count; i++)
            {
                // Builds each entry exactly as Save does, so the returned list shows what Save
                // would insert for the same input.
                mLstmfclClass.Add(new Web.Model.Admin.Content.Model_Field_Class((count - i - 1).ToString(), xh.GetValue("ModelLayout/Title/Name", i), (i == 0 ? "1" : "0"), LayoutID));
            }
            xh.Dispose();
            return mLstmfclClass;
        }
    }
}
