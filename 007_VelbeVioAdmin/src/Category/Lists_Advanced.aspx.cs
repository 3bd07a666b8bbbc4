/*
 * Builds two HTML option lists for the advanced list page. The first comes from the template words
 * of the Mdb id resolved from Type, each written as "[Cate.{Wordname}]". The second comes from the
 * fields of the given content model, written as "[Model.{FieldName}]", with fields of type "url"
 * left out. ModelID must be numeric and must map to a table name; otherwise an alert is written
 * and the request ends.
 */
using Base.Fun;
using Web.BLL.Admin.Tem;
using Web.Model.Admin.Content;
using Web.UI;
using Web.UI.Admin.Content;
using Web.UI.Admin.Tem;
using Web.Language;
using VelbeVio.Window;
using System.Collections.Generic;
using System.Text;
using System;
using Model_Field = Web.Model.Admin.Content.Model_Field;
using Model = Web.UI.Admin.Content.Model;
using Mdb = Web.UI.Admin.Tem.Mdb;
using Word = Web.BLL.Admin.Tem.Word;

namespace VelbeVio.Admin.Category
{
    public class Lists_Advanced : Permissions
    {
        private string ModelID = "";
        protected string TableName = "";
        protected string Type = "";
        /// <summary>
        /// Option markup for category tags, built in Page_Load.
        /// </summary>
        protected StringBuilder CateFieldStr = new StringBuilder();
        /// <summary>
        /// Option markup for model field tags, built in Page_Load.
        /// </summary>
        protected StringBuilder FieldStr = new StringBuilder();
        

        protected void Page_Load(object sender, EventArgs e)
        {
            ModelID = Fetch.getpost("ModelID");
            Type = Fetch.getpost("Type");
            if (fun.pnumeric(ModelID))
            {
                TableName = Model.GetModelTableName(ModelID);
                if (TableName.Length > 0)
                {
                    string str = Mdb.GetMdbID(Type);//模板数据（$标签）编号
                    // Both lists stay empty when Type does not resolve to a numeric Mdb id.
                    if (fun.pnumeric(str))
                    {
                        Word mWord = new Word();
                        List<Web.Model.Admin.Tem.Word> words = mWord.ReadList(str);
                        foreach (Web.Model.Admin.Tem.Word w in words)
                        {
                            CateFieldStr.Append("<option value=\"[Cate." + w.Wordname + "]\">" + w.Title + "[" + w.Wordname + "]</option>");
                        }

                        // The predicate keeps only fields whose FieldType is not "url".
                        List<Model_Field> fields = Web.UI.Admin.Content.Model_Field.Content_Model_FieldView(ModelID, delegate(Model_Field f) { return f.FieldType != "url"; });
                        foreach (Model_Field f in fields)
                        {
                            FieldStr.Append("<option value=\"[Model." + f.FieldName + "]\">" + f.Description + "[" + f.FieldName + "]</option>");
                        }
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到相关信息。"));
                    Response.End();
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }
    }
}
