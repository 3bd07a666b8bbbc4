/*
 * Shows and saves the field definitions of one Mdb record. Without "save", Word.List(id) fills
 * WordList for the page markup. On "save", RowsCount rows of posted fields, each name ending in
 * its row index, are copied into one reused Word model. Each row is passed to AddValue between
 * Add1(id) and Add2(id). Mdb.Create(id) then runs whatever the outcome, and a single Response.End
 * closes the save branch after its alert.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Web.BLL.Admin.Tem;
using Web.Model.Admin.Tem;
using Base.Fun;
using Web.Language;
using Web.UI.Admin.Tem;
using VelbeVio.Window;

namespace VelbeVio.Admin.Tem.Mdb
{
    public partial class Modiy_Word : Web.UI.Permissions
    {
        protected string action = "";
        protected string WordList = "";
        protected string id = "";
        
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            id = Fetch.getpost("id");
            if (fun.pnumeric(id))
            {
                if (action.Equals("save"))
                {
                    string RowsCount = fun.NoSql(Fetch.post("RowsCount"));
                    if (fun.pnumeric(RowsCount))
                    {
                        // A RowsCount of 0 takes the same incomplete-parameter alert as one that
                        // fails fun.pnumeric.
                        if (int.Parse(RowsCount) > 0)
                        {
                            Web.UI.Admin.Tem.Word _Word = new Web.UI.Admin.Tem.Word();
                            Web.Model.Admin.Tem.Word Word = new Web.Model.Admin.Tem.Word();
                            // Mdbid is set once here and is the only property carried unchanged
                            // from row to row.
                            Word.Mdbid = id;
                            _Word.Add1(id);
                            // YesAdd starts false and becomes true on the first AddValue that
                            // succeeds. A failed row does not stop the loop, so a success alert
                            // means at least one row was stored, not that every row was.
                            bool YesAdd = false;
                            for (int i = 0; i < int.Parse(RowsCount); i++)
                            {
                                // The same Word instance serves every row, so Id is cleared and
                                // each other property is overwritten on every pass.
                                Word.Id = "";
                                Word.Title = fun.NoSql(Fetch.post("Title_" + i.ToString()));
                                Word.Wordname = fun.NoSql(Fetch.post("Wordname_" + i.ToString()));
                                // The flag fields from Type through IsDefault go through
                                // fun.IsZero. Two posted names differ from their properties:
                                // colstat_ feeds Iscolstat and Property_ feeds IsProperty.
                                Word.Type = fun.IsZero(Fetch.post("Type_" + i.ToString()));
                                Word.Show = fun.IsZero(Fetch.post("Show_" + i.ToString()));
                                Word.Search = fun.IsZero(Fetch.post("Search_" + i.ToString()));
                                Word.Sort = fun.IsZero(Fetch.post("Sort_" + i.ToString()));
                                Word.Get = fun.IsZero(Fetch.post("Get_" + i.ToString()));
                                Word.Iscolstat = fun.IsZero(Fetch.post("colstat_" + i.ToString()));
                                Word.IsProperty = fun.IsZero(Fetch.post("Property_" + i.ToString()));
                                Word.IsFullSearch = fun.IsZero(Fetch.post("IsFullSearch_" + i.ToString()));
                                Word.IsDefault = fun.IsZero(Fetch.post("IsDefault_" + i.ToString()));
                                // DefaultValue_i is read only when the row's IsDefault value
                                // passes fun.pnumeric; otherwise any posted default for that row
                                // is dropped.
                                if (fun.pnumeric(Word.IsDefault))
                                {
                                    Word.DefaultValue = fun.IsZero(Fetch.post("DefaultValue_" + i.ToString()));
                                }
                                else
                                {
                                    Word.DefaultValue = "";
                                }
                                if (_Word.AddValue(Word))
                                {
                                    YesAdd = true;
                                }
                            }
                            _Word.Add2(id);
                            // Mdb.Create(id) runs after Add2 whether or not any row was stored,
                            // whereas CreateJS below runs only when YesAdd is true.
                            Web.UI.Admin.Tem.Mdb.Create(id);
                            if (YesAdd)
                            {
                                Web.UI.Admin.Tem.Mdb _Mdb = new Web.UI.Admin.Tem.Mdb();
                                _Mdb.CreateJS();

                                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("设置属性成功。"));
                            }
                            else
                            {
                                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("设置属性出错。"));
                            }
                        }
                        else
                        {
                            // Both incomplete-parameter alerts format the looked-up text with an
                            // empty argument, while Add_System passes the posted count.
                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert(string.Format(Language.getKeyValue("参数不完整"), ""));
                        }
                    }
                    else
                    {
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(string.Format(Language.getKeyValue("参数不完整"), ""));
                    }
                    Response.End();
                }
                else
                {
                    Web.UI.Admin.Tem.Word _Word = new Web.UI.Admin.Tem.Word();
                    WordList = _Word.List(id);
                }
            }
            else
            {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }
    }
}
