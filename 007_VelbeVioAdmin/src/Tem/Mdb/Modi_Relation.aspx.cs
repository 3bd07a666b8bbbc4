/*
 * Shows and saves the relations of one Mdb record. Without "save", Relation.View(id) fills
 * WordList for the page. On "save" the comma-separated WordId, MdbID, RelationWordId and
 * RelationIsJoin lists are read as parallel columns. Each row j becomes one AddValue call on a
 * shared model whose Mdbid is the page id, placed between Add1 and Add2. On success Mdb.Create(id)
 * and Mdb.CreateJS are called before the alert.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Web.Model.Admin.Tem;
using Web.BLL.Admin.Tem;
using Web.Language;
using Base.Fun;
using Web.UI.Admin.Tem;
using VelbeVio.Window;

namespace VelbeVio.Admin.Tem.Mdb
{
    public partial class Modi_Relation : Web.UI.Permissions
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
                    string wordid = Fetch.post("WordId");
                    string mdbid = Fetch.post("MdbID");
                    string relationwordid = Fetch.post("RelationWordId");
                    string isjoin = Fetch.post("RelationIsJoin");
                    bool Yes = true;
                    Web.UI.Admin.Tem.Relation _Relation = new Web.UI.Admin.Tem.Relation();
                    Web.Model.Admin.Tem.Relation Relation = new Web.Model.Admin.Tem.Relation();
                    Relation.Mdbid = id;
                    // Add1 receives the model with Mdbid already set, before any row is added.
                    // Add2 runs after the loop whatever the outcome.
                    _Relation.Add1(Relation);
                    string[] wordidarray = wordid.Split(',');
                    string[] mdbidarray = mdbid.Split(',');
                    string[] relationwordidarray = relationwordid.Split(',');
                    string[] isjoinarray = isjoin.Split(',');
                    // The first three lists must have equal lengths; otherwise no row is added and
                    // the save reports an error. For example, WordId "4,5" with MdbID "2" fails
                    // here.
                    if (wordidarray.Length == mdbidarray.Length && mdbidarray.Length == relationwordidarray.Length)
                    {
                        for (int j = 0; j < wordidarray.Length; j++)
                        {
                            // A row whose three ids do not all pass fun.pnumeric is skipped and
                            // leaves Yes unchanged, so it does not count as a failure.
                            if (fun.pnumeric(wordidarray[j]) && fun.pnumeric(mdbidarray[j]) && fun.pnumeric(relationwordidarray[j]))
                            {
                                Relation.Relationid = mdbidarray[j];
                                Relation.MdbWordid = wordidarray[j];
                                Relation.RelationWordid = relationwordidarray[j];
                                // RelationIsJoin is read at the same index j as the other three
                                // lists, and each entry is passed through fun.IsZero.
                                Relation.IsJoin = fun.IsZero(isjoinarray[j]);
                                if (!_Relation.AddValue(Relation))
                                {
                                    Yes = false;
                                    // The first AddValue that fails stops the loop, so later rows
                                    // are never tried.
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        Yes = false;
                    }
                    _Relation.Add2(Relation);
                    if (Yes)
                    {
                        // Create(id) runs before CreateJS, and both run only when every attempted
                        // row was stored.
                        Web.UI.Admin.Tem.Mdb.Create(id);
                        Web.UI.Admin.Tem.Mdb _Mdb = new Web.UI.Admin.Tem.Mdb();
                        _Mdb.CreateJS();

                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true,Language.getKeyValue("设置关联成功。"));
                        Response.End();
                    }
                    else
                    {
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("设置关联出错。"));
                        Response.End();
                    }
                }
                else
                {
                    Web.UI.Admin.Tem.Relation _Relation = new Web.UI.Admin.Tem.Relation();
                    WordList = _Relation.View(id);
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
