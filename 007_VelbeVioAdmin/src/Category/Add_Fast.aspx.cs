/*
 * Adds a whole tree of categories in one request from a text block with one name per line, where
 * leading dashes set each line's depth. Page_Load first repeats the parent checks of the add form.
 * On action save it splits the text and records each line's depth and parent line in two
 * dictionaries. Only when no line is malformed does it create the categories in line order. Each
 * new category's id is kept by line index so later lines can use it as their parent. After the
 * success alert it writes a script that inserts every new row into the tree grid.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Web.BLL.Admin;
using Web.Model.Admin;
using Base.Fun;
using VelbeVio.Window;
using Web.Language;
using System.Text;
using Web.UI.Admin;
using Web.Model.Admin.System;
using Web.UI.Admin.Manager;
using Web.Model.Admin.Manager;
using Web.BLL.Admin.System;

namespace VelbeVio.Admin.Category
{
    public partial class Add_Fast : Web.UI.Permissions
    {
        #region 页面处理
        /// <summary>
        /// 页面加载时
        /// </summary>
        protected Web.UI.Admin.Category cat = new Web.UI.Admin.Category();
        protected string ParentId = "";
        protected string modelID = "";
        protected int CateType = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Taken without fun.IsZero; when it fails fun.pnumeric the permission block is skipped
            // and top-level lines still receive this value as their ParentId.
            ParentId = Fetch.getpost("parentid");
            string action = Fetch.getpost("action");
            // int.Parse throws FormatException when the posted CateType is not numeric.
            CateType = int.Parse(fun.IsZero(Fetch.getpost("CateType")));
            if (fun.pnumeric(ParentId))
            {
                //权限验证
                if (Web.UI.Admin.Manager.CatagroyPermissions.AddContent(ParentId, "0", false, ref IsOperate, ref IsAdd, ref IsModi, ref IsDel, ref IsAudit, ref IsOrder))
                {
                    // IsAdd is filled by the AddContent call above through ref.
                    if (IsAdd)
                    {
                        string artiId = Web.UI.Admin.Arti.ArtiNum(ParentId, "0");
                        if (fun.pnumeric(artiId))
                        {
                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：栏目内有内容，请删除内容再添加子栏目。"));
                            Response.End();
                            return;
                        }
                        modelID = Web.UI.Admin.Category.GetModelId(ParentId);
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：您没有此操作权限。"));
                        Response.End();
                        return;
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：您没有此操作权限。"));
                    Response.End();
                    return;
                }
            }
            // The save branch is reached with or without a numeric ParentId, and every path
            // through it ends the response.
            if (action.Equals("save"))
            {
                // On save the model id comes from the form and replaces the one read from the
                // parent above.
                modelID = Fetch.getpost("modelID");
                if (fun.pnumeric(modelID))
                {
                    string Category = Fetch.getpost("CategoryName");
                    string SchemeClassID = Fetch.getpost("SchemeClassID");
                    if (!string.IsNullOrEmpty(Category))
                    {
                        Category = Category.Trim();
                        // Splits on \n only, so with \r\n input each line keeps a trailing \r that
                        // the Trim on the class name removes later; Message[0] is always a
                        // top-level entry.
                        string[] Message = System.Text.RegularExpressions.Regex.Split(Category, @"\n");
                        // The first entry has no line above to hang under, so a leading dash on it
                        // is rejected.
                        if (Category.StartsWith("-"))
                        {
                            WindowsReturn.WindowsReturnAlert(false, string.Format(Language.getKeyValue("错误：【】前面有-不对。"), Message[0]), true);
                            Response.End();
                            return;
                        }
                        // Checks again at save time that the parent holds no content.
                        string cateId = Web.UI.Admin.Arti.ArtiNum(ParentId, "0");
                        if (fun.pnumeric(cateId))
                        {
                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：栏目内有内容，请删除内容再添加子栏目。"));
                            Response.End();
                            return;
                        }
                        // depth holds the previous line's depth; CListFather maps a line index to
                        // its parent line index, with -1 meaning a direct child of ParentId, and
                        // CListDepth maps it to its dash count.
                        int depth = 0;
                        string strErr = "";
                        Dictionary<int, int> CListFather = new Dictionary<int, int>();
                        Dictionary<int, int> CListDepth = new Dictionary<int, int>();
                        // Message[0] is seeded as top level, so the loop starts at index 1.
                        CListFather.Add(0, -1); CListDepth.Add(0, 0);
                        // Example: for News, -Local, --City, -World, Sports the loop gives Local
                        // depth 1 under index 0, City depth 2 under index 1, World depth 1 under
                        // index 0, and Sports depth 0 with parent -1.
                        for (int i = 1; i < Message.Length; i++)
                        {
                            if (depth > 0)
                            {
                                if (Message[i].StartsWith(fun.RepeatString("-", depth)))
                                {
                                    // One dash more than the previous line opens a new level,
                                    // while two or more extra dashes would skip a level and are an
                                    // error.
                                    if (Message[i].StartsWith(fun.RepeatString("-", depth + 1)))
                                    {
                                        if (Message[i].StartsWith(fun.RepeatString("-", depth + 2)))
                                        {
                                            strErr = string.Format(Language.getKeyValue("错误：栏目【】的前面-使用不对。"), Message[i]);
                                            break;
                                        }
                                        else
                                        {
                                            // The parent is the latest line at the previous depth,
                                            // which is the line just before.
                                            depth = depth + 1;
                                            CListFather.Add(i, DepthIndexOf(CListDepth, depth - 1));
                                            CListDepth.Add(i, depth);
                                        }
                                    }
                                    else
                                    {
                                        // Same depth as the previous line, so the line shares that
                                        // line's parent, found as the latest line one level up.
                                        CListFather.Add(i, DepthIndexOf(CListDepth, depth - 1));
                                        CListDepth.Add(i, depth);
                                    }
                                }
                                else
                                {
                                    // Fewer dashes than the previous line: the leading dashes are
                                    // counted to get the new depth, and with none DepthIndexOf(-1)
                                    // gives -1 so the line hangs under ParentId.
                                    depth = 0;
                                    for (int j = 0; j < Message[i].Length; j++)
                                    {
                                        if (!Message[i].Substring(j, 1).Equals("-"))
                                        {
                                            break;
                                        }
                                        depth = depth + 1;
                                    }
                                    CListFather.Add(i, DepthIndexOf(CListDepth, depth - 1));
                                    CListDepth.Add(i, depth);
                                }
                            }
                            else
                            {
                                // After a top-level line only zero or one leading dash is allowed.
                                if (Message[i].StartsWith(fun.RepeatString("-", 2)))
                                {
                                    strErr = string.Format(Language.getKeyValue("错误：栏目【】的前面-使用不对。"), Message[i]);
                                    break;
                                }
                                else if (Message[i].StartsWith(fun.RepeatString("-", 1)))
                                {
                                    depth = 1;
                                    CListFather.Add(i, DepthIndexOf(CListDepth, depth - 1));
                                    CListDepth.Add(i, 1);
                                }
                                else
                                {
                                    // A line without dashes after a top-level line is also top
                                    // level.
                                    CListFather.Add(i, -1);
                                    CListDepth.Add(i, 0);
                                }
                            }
                        }
                        // Nothing is saved unless every line parsed; the first bad line sets
                        // strErr and stops the loop.
                        if (string.IsNullOrEmpty(strErr))
                        {
                            #region 添加栏目
                            Web.Model.Admin.System.SiteInfo info = new Web.UI.Admin.System.SiteInfo().GetInfo();
                            List<Web.Model.Admin.Manager.CatagroyPermissions> cpList = new List<Web.Model.Admin.Manager.CatagroyPermissions>();
                            StringBuilder sb = new StringBuilder();
                            string domainId = "0";
                            // New categories take the parent's domain; without a numeric ParentId
                            // the domain stays 0.
                            if (fun.pnumeric(ParentId))
                            {
                                domainId = fun.IsZero(Web.UI.Admin.Category.DoMain(ParentId));
                            }
                            // CList maps a line index to the ClassId created for it; a parent line
                            // always has a lower index than its children, so its id is present
                            // when a child needs it.
                            Dictionary<int, string> CList = new Dictionary<int, string>();
                            Web.UI.Admin.Category ctcat = new Web.UI.Admin.Category();

                            for (int i = 0; i < Message.Length; i++)
                            {
                                Web.Model.Admin.Category model = new Web.Model.Admin.Category();
                                model.Type = "0";
                                model.ModelId = modelID;
                                // Top-level lines go under ParentId, the others under the id
                                // created for their parent line.
                                if (CListFather[i].Equals(-1))
                                {
                                    model.ParentId = ParentId;
                                }
                                else
                                {
                                    model.ParentId = CList[CListFather[i]].ToString();
                                }
                                // Strips exactly the line's dash count, then trims spaces and any
                                // trailing \r.
                                model.ClassName = Message[i].Substring(CListDepth[i]).Trim();
                                model.CateType = CateType;
                                model.Property = "";

                                model.ClassUrl = "";
                                model.Content_Url = "";
                                model.ListUrl = "";
                                model.Content = "";
                                model.Summary = "";
                                model.PicUrl = "";
                                model.ClassPic = "";
                                model.IsNavi = "1";

                                model.PageTitle = "";
                                model.PageKeyWord = "";
                                model.PageDescription = "";
                                model.Index_Tem = "";
                                model.List_Tem = "";
                                model.Content_Tem = "";
                                model.Class_Model = "";
                                model.DoMainId = domainId;
                                model.IsPrivileges = "";
                                // Both calls take model by ref; after Add, model.ClassId is read
                                // as the new category's id.
                                ctcat.Isexist(ref model);
                                ctcat.Add(ref model, true);
                                CList.Add(i, model.ClassId);
                                string ctcatAction = "";
                                // The preview address is built from the site URL when the admin
                                // directory is the root, and from the directory path otherwise.
                                if (Base.Fun.Management.GetDirectory().Equals("/"))
                                {
                                    ctcatAction = info.WebUrl + "TemResolve/ViewContent.aspx?action=cate";
                                }
                                else
                                {
                                    ctcatAction = Base.Fun.Management.GetDirectory() + "/TemResolve/ViewContent.aspx?action=cate";
                                }
                                // Children copy settings: configuration from the chosen scheme
                                // when SchemeClassID passes fun.pnumeric, and category permissions
                                // from the parent.
                                if (fun.pnumeric(model.ParentId))
                                {
                                    if (fun.pnumeric(SchemeClassID))
                                    {
                                        Web.UI.Admin.Config.CopyAdd(SchemeClassID, model.ClassId, "0");
                                    }
                                    Web.UI.Admin.Manager.CatagroyPermissions.CopyAdd(model.ParentId, model.ClassId, "0");
                                    // Inserts the new row under its parent's node; node selectors
                                    // have the form #node-depth-id, so the parent selector uses
                                    // depth minus one, and int.Parse throws if model.Depth is not
                                    // numeric. Permission flags are passed as 1 or 0.
                                    sb.Append("TreeGridAdd('.treeTable', '" + ctcat.GetParentId(model.OrderId) + "', CategoryList([" + ctcat.ViewTreeData(model, base.SuperAdmin, cpList, info.IsCreateHtml) + "],null," + (IsAdd ? "1" : "0") + "," + (IsModi ? "1" : "0") + "," + (IsDel ? "1" : "0") + "," + (IsOperate ? "1" : "0") + "," + (IsOrder ? "1" : "0") + ",1,1,1,'" + ctcatAction + "'),'#node-" + model.Depth + "-" + model.ClassId + "','#node-" + (int.Parse(model.Depth) - 1).ToString() + "-" + model.ParentId + "');");
                                    // Appends the script that AddOneParentPath returns for the
                                    // parent.
                                    sb.Append(ctcat.AddOneParentPath(model.ParentId, model.CateType, info, cpList, base.SuperAdmin, IsAdd, IsModi, IsLayout, IsDel, IsOperate, IsOrder, true, true, true, ctcatAction, CateType));

                                }
                                else
                                {
                                    // Without a numeric parent the row is added as a root node at
                                    // depth 0.
                                    sb.Append("TreeGridAdd('.treeTable', '" + ctcat.GetParentId(model.OrderId) + "', CategoryList([" + ctcat.ViewTreeData(model, base.SuperAdmin, cpList, info.IsCreateHtml) + "],null," + (IsAdd ? "1" : "0") + "," + (IsModi ? "1" : "0") + "," + (IsDel ? "1" : "0") + "," + (IsOperate ? "1" : "0") + "," + (IsOrder ? "1" : "0") + ",1,1,1,'" + ctcatAction + "'),'#node-0-" + model.ClassId + "');");
                                }
                            }
                            // The alert is written before the script, and both are sent before
                            // Response.End below.
                            WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("快速添加栏目成功。"));
                            Response.Write("<script type=\"text/javascript\">" + sb + "</script>");
                            #endregion
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert(false, strErr, false);
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：栏目必须填写。"));
                    }
                    // Success and parse-error paths both end the response here.
                    Response.End();
                    return;
                }
                // Reached when the posted modelID fails fun.pnumeric.
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：模型必须选择。"));
                Response.End();
                return;
            }
        }
        /// <summary>
        /// Returns the key of the last entry the enumeration yields with the given depth, or -1
        /// when depth is negative or nothing matches. Callers pass a line's depth minus one to find
        /// its parent, so -1 stands for ParentId itself.
        /// </summary>
        protected int DepthIndexOf(Dictionary<int, int> CListDepth, int depth)
        {
            int rt = -1;
            if (depth > -1)
            {
                foreach (KeyValuePair<int, int> kvp in CListDepth)
                {
                    if (kvp.Value.Equals(depth))
                    {
                        rt = kvp.Key;
                    }
                }
            }
            return rt;
        }
        #endregion
    }
}
