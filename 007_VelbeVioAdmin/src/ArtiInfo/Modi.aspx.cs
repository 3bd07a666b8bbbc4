/*
 * Shows and saves the edit form for one info record, picked by a numeric id. A plain load fetches
 * the record through op.View and copies Title, Url, Type and ClassID into protected fields for the
 * page to show. With action=save the page reads the posted values and insists on a non-empty
 * Title. It then calls op.Modiy with the posted View value cast to InfoView.InfoViewSelect. Each
 * save outcome, and a bad id, writes an alert script and ends the response, so the form markup
 * only renders on a plain load.
 */
using System;
using VelbeVio.Window;
using Base.Log;
using VelbeVio.Window.List.Grid;
using Base.Fun;
using Web.Model.Admin.ArtiFun;
using Web.UI.Admin.ArtiFun;
using Web.UI;
using Web.UI.Admin.Content;
using Web.Model.Admin.Content;
using Web.Model.Admin.Manager;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;
using Base.Conn;

namespace VelbeVio.Admin.ArtiInfo
{
    /// <summary>
    /// 类名作用：资讯文件块修改
    /// </summary>
    public partial class Modi : Permissions
    {
        /// <summary>
        /// These fields are protected so the page's markup can read them; they start empty, so a
        /// failed load renders blank inputs.
        /// </summary>
        protected string action = "";
        protected string id = "";
        protected string FieldType = "";
        protected string Type = "";
        protected string ClassID = "";
        protected string Title = "";
        protected string Url = "";

        
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            FieldType = Fetch.getpost("FieldType");
            string View=Fetch.getpost("View");
            Fetch.getpost("Type");
            Fetch.getpost("ClassID");
            id = Fetch.getpost("id");
            // Both the save path and the load path need a numeric id; anything else goes to the
            // parameter-error alert at the bottom.
            if (fun.pnumeric(id))
            {
                if (action.Equals("save"))
                {
                    // Saving reads MType and MClassID, not the Type and ClassID parameters read
                    // above.
                    Type = Fetch.getpost("MType");
                    ClassID = Fetch.getpost("MClassID");
                    Title = fun.NoSql(Fetch.post("Title"));
                    Url=fun.NoCon(Fetch.post("Url"));
                    // The check runs on Title after fun.NoSql has filtered it. An empty result
                    // shows an alert whose second argument names the Title field.
                    if (Title.Length > 0)
                    {
                        Web.Model.Admin.ArtiFun.Info info = new Web.Model.Admin.ArtiFun.Info(); Web.UI.Admin.ArtiFun.Info op = new Web.UI.Admin.ArtiFun.Info(); 
                        info.Id = id;
                        info.FieldType = FieldType;
                        info.Title = Title;
                        info.Url=Url;
                        info.Type = Type;
                        info.ClassID = ClassID;
                        // View goes through Int32.Parse and is cast to InfoView.InfoViewSelect
                        // before it reaches Modiy.
                        if (op.Modiy(info, (InfoView.InfoViewSelect)Int32.Parse(View)))
                        {
                            // This sets the same session flag, VelbeVioArtiInfo = "1", that
                            // Order.aspx sets after a successful reorder.
                            Base.Fun.Session.AddSession("VelbeVioArtiInfo", "1");
                            WindowsReturn.WindowsReturnAlert(true, Web.Language.Language.getKeyValue("修改成功！"));
                            // Writes a script that reloads the Classflex1 grid with the edited id,
                            // then ends the response so no form markup follows.
                            Response.Write(GridReload.flexReload("Classflex1", id,true));
                            Response.End();
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：修改失败（或存在相同项）。"));
                            Response.End();
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：标题必须填写。"), "Title");
                        Response.End();
                    }
                }
                else
                {
                    Web.UI.Admin.ArtiFun.Info op = new Web.UI.Admin.ArtiFun.Info();
                    // If View returns null, the protected fields keep their empty defaults.
                    Web.Model.Admin.ArtiFun.Info info = op.View(id);
                    if (info != null)
                    {
                        Title = info.Title;
                        Url = info.Url;
                        Type = info.Type;
                        ClassID = info.ClassID;
                    }
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }
    }
}
