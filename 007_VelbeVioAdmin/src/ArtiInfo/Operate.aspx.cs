/*
 * Reads or saves the IsAlone and IsExpand settings for one combination of FieldType, Type and
 * ClassID. ClassID is cut at the first '|' before any use. On a save, AdminAction "1" calls op.Del
 * and any other value calls op.Update. Both branches log under "Sys_Arti_Info", alert, reload the
 * Classflex1 grid and end the response. Otherwise the current settings are fetched through op.View
 * so the page can show them.
 */
using System;
using VelbeVio.Window;
using Base.Log;
using VelbeVio.Window.List.Grid;
using Base.Fun;
using Web.Model.Admin.ArtiFun;
using Web.UI.Admin.ArtiFun;
using Web.UI.Admin.Content;
using Web.Model.Admin.Content;
using Web.UI;

namespace VelbeVio.Admin.ArtiInfo
{
    /// <summary>
    /// 类名作用：资讯文件块操作管理
    /// </summary>
    public partial class Operate : Permissions
    {
        protected string action = "";
        protected string FieldType;
        protected string Type = "";
        protected string ClassID = "";
        /// <summary>
        /// These hold the displayed or posted flag values and stay empty when no stored settings
        /// are found.
        /// </summary>
        protected string IsAlone = "";
        protected string IsExpand = "";

        
        protected void Page_Load(object sender, EventArgs e)
        {
            FieldType = Fetch.getpost("FieldType");
            Type = Fetch.getpost("Type");
            ClassID = Fetch.getpost("ClassID");
            // For example "12|news" becomes "12". A value without '|' is unchanged, and Split
            // returns at least one element, so an empty ClassID stays empty.
            ClassID = ClassID.Split('|')[0];
            
            action = Fetch.getpost("action");
            if (action.Equals("save"))
            {
                // Posted flags pass through fun.IsZero before they are stored in the model.
                IsAlone = fun.IsZero(Fetch.getpost("IsAlone"));
                IsExpand = fun.IsZero(Fetch.getpost("IsExpand"));
                string AdminAction = Fetch.getpost("AdminAction");
                string View = Fetch.getpost("View");
                Web.Model.Admin.ArtiFun.Info_Setup info = new Web.Model.Admin.ArtiFun.Info_Setup();
                info.FieldType = FieldType;
                info.Type = Type;
                info.ClassID = ClassID;
                info.IsAlone = IsAlone;
                info.IsExpand = IsExpand;
                Web.UI.Admin.ArtiFun.Info_Setup op = new Web.UI.Admin.ArtiFun.Info_Setup();
                // Only the exact string "1" deletes; an empty or any other AdminAction updates.
                if (AdminAction.Equals("1"))
                {
                    // The View value is parsed with Int32.Parse and cast to
                    // InfoView.InfoViewSelect, the same way as for Update below.
                    op.Del((InfoView.InfoViewSelect)Int32.Parse(View),info);
                    WindowsReturn.WindowsReturnAlert(true, Web.Language.Language.getKeyValue("删除成功！"));
                    // Delete and update write the same log key, so the log entry does not record
                    // which of the two happened.
                    Log.Add(LogType.System, "Sys_Arti_Info");
                    Response.Write(GridReload.flexReload("Classflex1",true));
                }
                else
                {
                    op.Update(info,(InfoView.InfoViewSelect)Int32.Parse(View));
                    WindowsReturn.WindowsReturnAlert(true, Web.Language.Language.getKeyValue("更新成功！"));
                    Log.Add(LogType.System, "Sys_Arti_Info");
                    Response.Write(GridReload.flexReload("Classflex1",true));
                }
                // One Response.End serves both branches, so none of the page markup follows a
                // save.
                Response.End();
            }
            else
            {
                Web.Model.Admin.ArtiFun.Info_Setup info = new Web.Model.Admin.ArtiFun.Info_Setup();
                info.FieldType=FieldType;
                info.Type = Type;
                info.ClassID = ClassID;
                Web.UI.Admin.ArtiFun.Info_Setup op = new Web.UI.Admin.ArtiFun.Info_Setup();
                // View takes the key-only model and returns a filled one or null. On null, IsAlone
                // and IsExpand stay empty.
                info = op.View(info);

                if(info!=null)
                {
                    IsAlone = info.IsAlone;
                    IsExpand = info.IsExpand;
                }
            }
        }
    }
}
