/*
 * Manages per-class "info link" settings for a field type. Each setting row, read and written
 * through the BLL Info_Setup, can own a template file under Template/System/Arti_Info named
 * FieldType_Type_ClassID.yq, and FieldType.yq is the shared default. Renaming or deleting a field
 * type renames or removes those files before changing the rows. Saving or deleting one setting
 * regenerates its view option through Info.CreateViewOption. FileUrl and ReadWhereSetup first look
 * for the class's own setting and then fall back to an ancestor found from its parent path. Every
 * method logs exceptions through Base.Error.Error.WriteError instead of rethrowing them.
 */
using System;
using System.Collections.Generic;
using Web.BLL.Admin.ArtiFun;
using static Web.Model.Admin.ArtiFun.InfoView;
using Web.Model.Admin.ArtiFun;

namespace Web.UI.Admin.ArtiFun
{
    public class Info_Setup
    {
        /// <summary>
        /// Shared by the instance methods Del, View and Update; the static methods cannot reach it,
        /// so they build their own BLL object.
        /// </summary>
        Web.BLL.Admin.ArtiFun.Info_Setup InfoSetupBLL = new Web.BLL.Admin.ArtiFun.Info_Setup();
        #region 删除关联
        /// <summary>
        /// 删除关联元素
        /// </summary>
        /// <param name="FieldType"></param>
        /// <returns></returns>
        public static bool Link_Del(string FieldType)
        {
            // Removes the template file of every setting row the field type has, and only then
            // deletes the rows, because the file names are built from each row's Type and ClassID.
            // A failure is logged and true is still returned, so the result does not show whether
            // anything was removed.
            try
            {
                string RealDirectory = Base.Fun.Management.RealDirectory();
                Web.BLL.Admin.ArtiFun.Info_Setup InfoSetupBLL = new Web.BLL.Admin.ArtiFun.Info_Setup();
                List<Web.Model.Admin.ArtiFun.Info_Setup> infoSetupList = InfoSetupBLL.ReadList(FieldType);
                foreach (Web.Model.Admin.ArtiFun.Info_Setup setup in infoSetupList)
                {
                    // Example: FieldType "News", Type "0", ClassID "12" gives
                    // Template/System/Arti_Info/News_0_12.yq under the site's real directory.
                    Base.IO.File.DelFile(RealDirectory + "Template/System/Arti_Info/" + setup.FieldType + "_" + setup.Type + "_" + setup.ClassID + ".yq");
                }
                InfoSetupBLL.Delete(FieldType);
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            return true;
        }
        #endregion
        #region 修改关联
        /// <summary>
        /// 修改关联元素
        /// </summary>
        /// <param name="OldFieldType"></param>
        /// <param name="NewFieldType"></param>
        /// <returns></returns>
        public static bool Link_Modi(string OldFieldType, string NewFieldType)
        {
            // Renames each template file from the old prefix to the new one, keeping the
            // _Type_ClassID suffix, and only then updates the rows through ModiFieldType, since
            // the rows are still looked up by OldFieldType. Exceptions are logged and true is
            // returned regardless.
            try
            {
                string RealDirectory = Base.Fun.Management.RealDirectory();
                Web.BLL.Admin.ArtiFun.Info_Setup InfoSetupBLL = new Web.BLL.Admin.ArtiFun.Info_Setup();
                List<Web.Model.Admin.ArtiFun.Info_Setup> infoSetupList = InfoSetupBLL.ReadList(OldFieldType);
                foreach (Web.Model.Admin.ArtiFun.Info_Setup setup in infoSetupList)
                {
                    string DelFileUrl = RealDirectory + "Template/System/Arti_Info/" + OldFieldType + "_" + setup.Type + "_" + setup.ClassID + ".yq";
                    Base.IO.File.MdFileName(DelFileUrl, RealDirectory + "Template/System/Arti_Info/" + NewFieldType + "_" + setup.Type + "_" + setup.ClassID + ".yq");
                }
                InfoSetupBLL.ModiFieldType(OldFieldType, NewFieldType);//修改信息关联表数据
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            return true;
        }
        #endregion
        #region 读取配置文件URL
        /// <summary>
        /// 读取配置文件URL
        /// </summary>
        /// <param name="FieldType"></param>
        /// <param name="Type">0：栏目1：专题</param>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        public static string FileUrl(string FieldType, string Type, string ClassID)//读取关联元素的配置文件
        {
            // The default answer is the shared FieldType.yq file. It is replaced only when a more
            // specific file applies, and it is also what is returned if an exception occurs.
            string RealDirectory = Base.Fun.Management.RealDirectory();
            string FileUrl = RealDirectory + "Template/System/Arti_Info/" + FieldType + ".yq";
            // View is an instance method of this UI class, so a short-lived instance is created
            // just to call it.
            Info_Setup infoSetup = new Info_Setup();
            Model.Admin.ArtiFun.Info_Setup infoSetupModel = infoSetup.View(new Model.Admin.ArtiFun.Info_Setup(FieldType, Type, ClassID));
            try
            {
                // A setting of the class's own with a non-empty IsExpand selects the class's own
                // file. The null test comes first, so IsExpand is never read from a missing row.
                if (infoSetupModel != null && infoSetupModel.IsExpand != "")
                {
                    FileUrl = RealDirectory + "Template/System/Arti_Info/" + FieldType + "_" + Type + "_" + ClassID + ".yq";
                }
                else
                {
                    string _ClassID = "";
                    string _ParentPath = "";
                    Web.BLL.Admin.ArtiFun.Info_Setup InfoSetupBLL= new Web.BLL.Admin.ArtiFun.Info_Setup();
                    // Type "1" resolves the parent path through Special; every other value goes
                    // through Category.
                    if (Type.Equals("1"))
                    {
                        _ParentPath = Special.GetParentPath(ClassID);
                        // A parent path that is not numeric once its commas are stripped is
                        // replaced by "0" before the ancestor lookup. Example: "1,4,9" is tested
                        // as "149", passes, and is passed on unchanged.
                        _ParentPath = Base.Fun.fun.pnumeric(_ParentPath.Replace(",", "")) ? _ParentPath : "0";
                        Model.Admin.ArtiFun.Info_Setup infoSetupModel2 = InfoSetupBLL.GetReadSpecialClassID(FieldType, Type, _ParentPath);
                        if (infoSetupModel2 != null)
                        {
                            _ClassID = infoSetupModel2.ClassID;
                        }
                    }
                    else
                    {
                        _ParentPath = Category.GetParentPath(ClassID);
                        _ParentPath = Base.Fun.fun.pnumeric(_ParentPath.Replace(",", "")) ? _ParentPath : "0";
                        Model.Admin.ArtiFun.Info_Setup infoSetupModel2 = InfoSetupBLL.GetReadCategoryClassID(FieldType, Type, _ParentPath);
                        if (infoSetupModel2 != null)
                        {
                            _ClassID = infoSetupModel2.ClassID;
                        }
                    }
                    // The ancestor's file is used only when a numeric ClassID was found; otherwise
                    // FileUrl keeps the FieldType.yq default.
                    if (Base.Fun.fun.pnumeric(_ClassID))
                    {
                        FileUrl = RealDirectory + "Template/System/Arti_Info/" + FieldType + "_" + Type + "_" + _ClassID + ".yq";
                    }
                }
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            return FileUrl;
        }
        #endregion
        #region 删除信息关联设置 Del()
        /// <summary>
        /// 删除信息关联设置
        /// </summary>
        /// <param name="InfoSetupModel"></param>
        /// <returns></returns>
        public bool Del(InfoViewSelect View, Model.Admin.ArtiFun.Info_Setup InfoSetupModel)
        {
            // Deletes one setting row, then its template file, then rebuilds the view option for
            // the same field type, type and class through Info.CreateViewOption. The opened
            // Database is disposed when the block ends, and true is returned even when a step
            // throws.
            using (Base.Conn.Database db = new Base.Conn.Database())
            {
                try
                {
                    InfoSetupBLL.DeleteClassID(InfoSetupModel);//删除指定栏目关联
                    Base.IO.File.DelFile(Base.Fun.Management.RealDirectory("Template/System/Arti_Info/" + InfoSetupModel.FieldType + "_" + InfoSetupModel.Type + "_" + InfoSetupModel.ClassID + ".yq"));//删除模版文件
                    Info.CreateViewOption(new Model.Admin.ArtiFun.Info("", InfoSetupModel.Type, InfoSetupModel.ClassID, InfoSetupModel.FieldType, "", "", ""), View);//生成查看
                }
                catch (Exception ex)
                {
                    Base.Error.Error.WriteError(ex);
                }
            }
            return true;
        }
        #endregion

        #region 查看信息关联设置 View()
        /// <summary>
        /// 查看信息关联设置
        /// </summary>
        /// <param name="InfoSetupModel"></param>
        /// <returns></returns>
        public Model.Admin.ArtiFun.Info_Setup View(Model.Admin.ArtiFun.Info_Setup InfoSetupModel)
        {
            Model.Admin.ArtiFun.Info_Setup Model = null;
            // Returns the first row matching field type, type and class, or null when ReadList
            // gives null or a call throws.
            try
            {
                List<Model.Admin.ArtiFun.Info_Setup> InfoSetupList = InfoSetupBLL.ReadList(InfoSetupModel.FieldType, InfoSetupModel.Type, InfoSetupModel.ClassID);
                if (InfoSetupList != null)
                {
                    Model = InfoSetupList[0];
                }
                else
                {
                    Model = null;
                }
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            return Model;
        }
        #endregion
        #region 更新关联数据
        /// <summary>
        /// 更新关联数据
        /// </summary>
        /// <param name="FieldType"></param>
        /// <param name="View"></param>
        public static void Link_Update(string FieldType, InfoViewSelect View, string Path)
        {
            // Rebuilds the view option of every setting of the field type whose IsExpand is "1",
            // passing Path through to CreateViewOption. Rows with any other IsExpand value are
            // skipped.
            try
            {
                List<Web.Model.Admin.ArtiFun.Info_Setup> InfoSetupList = new Web.BLL.Admin.ArtiFun.Info_Setup().ReadList(FieldType);

                if (InfoSetupList != null)
                {
                    InfoSetupList = InfoSetupList.FindAll(i => i.IsExpand == "1");//选择出自定义的值
                    if(InfoSetupList!=null)
                    {
                        foreach (Web.Model.Admin.ArtiFun.Info_Setup setup in InfoSetupList)
                        {
                            Info.CreateViewOption(new Model.Admin.ArtiFun.Info("", setup.Type, setup.ClassID, FieldType, "", "", ""), View, Path);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
        }
        /// <summary>
        /// 更新关联数据
        /// </summary>
        /// <param name="FieldType"></param>
        /// <param name="View"></param>
        public static void Link_Update(string FieldType, InfoViewSelect View)
        {
            // Same as the three-argument overload with an empty Path.
            Link_Update(FieldType, View, "");
        }
        #endregion
        #region 添加/修改信息关联设置 Update()
        /// <summary>
        /// 添加/修改信息关联设置
        /// </summary>
        /// <param name="InfoSetupModel"></param>
        /// <returns></returns>
        public void Update(Model.Admin.ArtiFun.Info_Setup InfoSetupModel, InfoViewSelect View)
        {
            // Tries an update first and inserts only when Update returns 0, so one call both
            // creates and edits a setting. The view option is regenerated in either case.
            try
            {
                if (InfoSetupBLL.Update(InfoSetupModel) == 0)
                {
                    InfoSetupBLL.Insert(InfoSetupModel);
                }
                Web.UI.Admin.ArtiFun.Info.CreateViewOption(new Model.Admin.ArtiFun.Info("", InfoSetupModel.Type, InfoSetupModel.ClassID, InfoSetupModel.FieldType, "", "", ""), View);
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
        }
        #endregion
        #region 读取配置 Expand
        /// <summary>
        /// 读取配置
        /// </summary>
        /// <param name="FieldType">标识</param>
        /// <param name="Type">类型</param>
        /// <param name="ClassID">栏目</param>
        public static string Expand(string FieldType, string Type, string ClassID)
        {
            // Returns the IsExpand value of the first matching row. It returns an empty string
            // when no row matches or an exception is logged. Unlike ReadWhereSetup, it does not
            // fall back to a parent class.
            string Tag = "";
            try
            {
                Web.BLL.Admin.ArtiFun.Info_Setup InfoSetupBLL = new Web.BLL.Admin.ArtiFun.Info_Setup();
                List<Web.Model.Admin.ArtiFun.Info_Setup> List = InfoSetupBLL.ReadList(FieldType, Type, ClassID);
                if (List != null)//指定栏目配置了关联
                {
                    Tag = List[0].IsExpand;
                }
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            return Tag;
        }
        #endregion
        #region 根据栏目ID，读取生成条件 WhereSetup()
        /// <summary>
        /// 根据栏目ID，读取生成条件
        /// </summary>
        /// <param name="FieldType">标识</param>
        /// <param name="Type">类型</param>
        /// <param name="ClassID">栏目</param>
        /// <param name="ReturnType">类型</param>
        /// <returns></returns>
        public static List<InfoCategory> WhereSetup(string FieldType, string Type, string ClassID, string ReturnType)
        {
            // Resolves the applicable setting, which may be inherited from an ancestor. It then
            // passes that setting with ReturnType to the BLL's ReadWriteSetup, whose list is
            // returned as is.
            Model.Admin.ArtiFun.Info_Setup infoSetupModel = ReadWhereSetup(FieldType, Type, ClassID);
            Web.BLL.Admin.ArtiFun.Info_Setup InfoSetupBLL = new Web.BLL.Admin.ArtiFun.Info_Setup();
            return InfoSetupBLL.ReadWriteSetup(ReturnType, infoSetupModel);
        }
        #endregion
        #region 根据栏目ID，读取生成条件 ReadWhereSetup()
        /// <summary>
        /// 根据栏目ID，读取生成条件
        /// </summary>
        /// <param name="FieldType">标识</param>
        /// <param name="Type">类型</param>
        /// <param name="ClassID">栏目</param>
        /// <returns></returns>
        public static Model.Admin.ArtiFun.Info_Setup ReadWhereSetup(string FieldType, string Type, string ClassID)
        {
            // Starts from a model built from the three inputs. When neither the class nor an
            // ancestor has a setting, that bare model is returned rather than null.
            Model.Admin.ArtiFun.Info_Setup Model = new Web.Model.Admin.ArtiFun.Info_Setup(FieldType, Type, ClassID);
            try
            {
                Web.BLL.Admin.ArtiFun.Info_Setup InfoSetupBLL = new Web.BLL.Admin.ArtiFun.Info_Setup();
                List<Web.Model.Admin.ArtiFun.Info_Setup> List = InfoSetupBLL.ReadList(FieldType, Type, ClassID);
                if (List != null)//指定栏目配置了关联
                {
                    Model = List[0];
                }
                else//检查上级
                {
                    string _ParentPath = "";
                    Model.Admin.ArtiFun.Info_Setup _infoSetupModel = null;
                    // The branch test is the reverse of FileUrl's: here Type "0" uses Category and
                    // every other value uses Special. A Type other than "0" or "1" therefore
                    // resolves through different trees in the two methods.
                    if (Type.Equals("0"))
                    {
                        _ParentPath = Category.GetParentPath(ClassID);
                        // Same numeric guard as in FileUrl: a parent path that fails the check
                        // after removing commas becomes "0".
                        _ParentPath = Base.Fun.fun.pnumeric(_ParentPath.Replace(",", "")) ? _ParentPath : "0";
                        _infoSetupModel = InfoSetupBLL.GetReadCategoryClassID(FieldType, Type, _ParentPath);
                    }
                    else
                    {
                        _ParentPath = Special.GetParentPath(ClassID);
                        _ParentPath = Base.Fun.fun.pnumeric(_ParentPath.Replace(",", "")) ? _ParentPath : "0";
                        _infoSetupModel = InfoSetupBLL.GetReadSpecialClassID(FieldType, Type, _ParentPath);
                    }
                    if (_infoSetupModel != null)
                    {
                        Model = _infoSetupModel;
                    }
                }
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            return Model;
        }
        #endregion
    }

}
