/*
 * Creates a new member model from the posted name, description, table suffix and optional data
 * file, each cleaned with fun.NoCon. The table name gets the VelbeVio_User_ prefix, and the model
 * is built with ID "0" and type 会员模型. It is added only when IsExistTableName reports no clash.
 * After that, CreateSysField adds the system fields for the new ID and the grid is reloaded.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using VelbeVio.Window;
using Base.Fun;
using Web.Model.Admin.Content;
using Web.UI.Admin.Content;
using Web.UI;

namespace WebUser.Admin.User.Model
{
    public partial class Add : Web.UI.Permissions
    {
        protected string action = "";
        protected Web.Model.Admin.Content.Model.TypeEnum Type = Web.Model.Admin.Content.Model.TypeEnum.会员模型;
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            if (action.Equals("save"))
            {
                string modelname = fun.NoCon(Fetch.post("modelName"));
                string description = fun.NoCon(Fetch.post("description"));
                string tablename = "VelbeVio_User_" + fun.NoCon(Fetch.post("tableName"));
                string filename = fun.NoCon(Fetch.post("filename"));
                if (filename.Length > 0)
                {
                    //替换相对路径
                    filename = filename.Replace("\\", "/");
                    // Backslashes become slashes and leading slashes collapse to one. For example,
                    // data\init.sql becomes /data/init.sql, and //x.sql becomes /x.sql.
                    filename = "/" + filename.TrimStart('/');

                    string path = Base.Fun.Management.RealDirectory();
                    // The file must exist under the directory from RealDirectory; otherwise the
                    // request ends before anything is saved.
                    if (!Base.IO.File.isexist(path + filename)) { WindowsReturn.WindowsReturnAlert("未找到数据执行文件。"); Response.End(); }
                }
                // A given file is stored as F:/path; so that Modi.aspx can pull it back out with
                // RegExpValue on F. An empty filename is stored empty.
                Web.Model.Admin.Content.Model m = new Web.Model.Admin.Content.Model("0", modelname, description, tablename, Type, filename.Length > 0 ? "F:" + filename + ";" : filename);
                Web.UI.Admin.Content.Model um = new Web.UI.Admin.Content.Model();
                if (!um.IsExistTableName(m))
                {
                    string nid = um.Add(m);
                    if (!fun.pnumeric(nid))
                    {
                        WindowsReturn.WindowsReturnAlert("添加失败！");
                    }
                    else
                    {
                        // System fields are created only after a valid new ID comes back, because
                        // they are created for that ID.
                        Web.UI.Admin.Content.Model_Field.CreateSysField(nid, Type);
                        WindowsReturn.WindowsReturnAlert(true, "添加成功！");
                        Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", nid, true));
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：表【" + tablename + "】已经存在。");
                }
                Response.End();
            }
        }
    }
}
