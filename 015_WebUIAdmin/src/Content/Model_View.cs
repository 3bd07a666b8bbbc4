/*
 * Manages the field display settings of content models through the
 * Web.BLL.Admin.Content.Model_View business layer, along with the template files built from them
 * under Template/System/Model. Add replaces a stored set: it first clears the old rows through
 * Del, which picks a delete routine by IsType, then inserts one row per comma-separated field.
 * ClassDel and UserDel resolve a model id from a category, a special or the class id itself, then
 * remove both the rows and the matching View and ViewSql template files. Those file names encode
 * model, list type, type, user and class. UserCreate regenerates the files through
 * Model_Field.Dispose, and ModiField runs UserCreate again for every user whose settings reference
 * the given fields.
 */
using System;
using System.Data;
using System.Web;
using System.Collections.Generic;
using Base.Fun;

namespace Web.UI.Admin.Content
{
    /// <summary>
    /// 内容模型设置类
    /// </summary>
    public class Model_View
    {
        /// <summary>
        /// Business-layer instance used by the instance methods; the static methods cannot reach it
        /// and create their own.
        /// </summary>
        private Web.BLL.Admin.Content.Model_View ViewBLL = new Web.BLL.Admin.Content.Model_View();

        /// <summary>
        /// 内容模型设置类
        /// </summary>
        public Model_View()
        {
        }

        #region 增加Field_View 表内容
        /// <summary>
        /// 增加Field_View 表内容
        /// </summary>
        public void Add(Web.Model.Admin.Content.Model_View ViewModel)
        {
            // Field arrives as a comma-separated list and each entry becomes its own row. Example:
            // "3,7,9" gives three inserts with Field set to 3, 7 and 9 in turn.
            string FieldString = ViewModel.Field;
            string[] arrData = FieldString.Split(new char[] { ',' });
            // Old rows are removed first so the loop replaces the whole setting instead of
            // appending to it; Del reads IsType and the other keys from this same model object.
            Del(ViewModel);
            for (int i = 0; i < arrData.Length; i++)
            {
                // The same model object is mutated on each pass, so after the loop its Field holds
                // only the last entry, not the original list.
                ViewModel.Field = arrData[i];
                ViewBLL.Insert(ViewModel);
            }
        }
        #endregion

        #region 查询插件是否已在列表设置了ID栏目
        /// <summary>
        /// 查询插件是否已在列表设置了ID栏目
        /// </summary>
        public static bool FieldIDClose(Web.Model.Admin.Content.Model_View ViewModel)
        {
            // The result is true only when the value returned by the business layer's FieldIDClose
            // passes fun.pnumeric; any other value gives false.
            bool Istrue = false;
            Web.BLL.Admin.Content.Model_View model = new Web.BLL.Admin.Content.Model_View();
            if (fun.pnumeric(model.FieldIDClose(ViewModel)))
            {
                Istrue = true;
            }
            return Istrue;
        }
        #endregion

        #region 读取Field_View表内容
        /// <summary>
        /// 读取Field_View表内容
        /// </summary>
        public Web.Model.Admin.Content.Model_View View(Web.Model.Admin.Content.Model_View ViewModel)
        {
            // Passes the model straight to the business layer's ReadList and returns the single
            // model it produces.
            return ViewBLL.ReadList(ViewModel);
        }
        #endregion

        #region 删除模型显示设置
        /// <summary>
        /// 删除模型显示设置
        /// </summary>
        public void Del(Web.Model.Admin.Content.Model_View ViewModel)
        {
            try
            {
                // IsType picks the delete routine: "0" runs Delete_1, "1" Delete_2, "2" Delete_3
                // and "3" Delete_4; any other value deletes nothing. A null IsType throws here and
                // is caught and logged below.
                if (ViewModel.IsType.Equals("0"))
                {
                    ViewBLL.Delete_1(ViewModel);
                }
                else if (ViewModel.IsType.Equals("1"))
                {
                    ViewBLL.Delete_2(ViewModel);
                }
                else if (ViewModel.IsType.Equals("2"))
                {
                    ViewBLL.Delete_3(ViewModel);
                }
                else if (ViewModel.IsType.Equals("3"))
                {
                    ViewBLL.Delete_4(ViewModel);
                }
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so Add still goes on to its inserts when
                // the delete failed.
                Base.Error.Error.WriteError(ex);
            }
        }
        #endregion

        #region 删除栏目或专题对应表单设置
        /// <summary>
        /// 删除栏目或专题对应表单设置
        /// </summary>
        public static void ClassDel(string ListType, string Type, string ClassID)
        {
            string ModelId = "";
            // Model id resolution, repeated in UserCreate and UserDel: with ListType "0" the class
            // id is looked up as a category (Type "0") or as a special (Type "1"); with any other
            // ListType the class id itself is the model id. With ListType "0" and any other Type,
            // ModelId stays empty.
            if (ListType.Equals("0"))
            {
                if (Type.Equals("0"))
                {
                    ModelId = Category.GetModelId(ClassID);
                }
                else if (Type.Equals("1"))
                {
                    ModelId = Special.GetModelId(ClassID);
                }
            }
            else
            {
                ModelId = ClassID;
            }
            Web.BLL.Admin.Content.Model_View model = new Web.BLL.Admin.Content.Model_View();
            // The rows are read before they are deleted, so that every user who had a template of
            // their own can have its files removed.
            List<Web.Model.Admin.Content.Model_View> lists = model.ReadListUserID(Type, ClassID, ListType);
            foreach (Web.Model.Admin.Content.Model_View l in lists)
            {
                // ListType "1" uses the files with suffix 2 and every other list type the files
                // with suffix 1, each setting having a View and a ViewSql file. Example: model 5,
                // ListType 0, Type 1, user 12, class 40 gives Field_5_[0]1_12_40View1.yq and
                // Field_5_[0]1_12_40ViewSql1.yq.
                if (ListType.Equals("1"))
                {
                    Base.IO.File.DelFile(Management.RealDirectory("Template/System/Model/Field_" + ModelId + "_[" + ListType + "]" + Type + "_" + l.UserID + "_" + ClassID + "View2.yq"));
                    Base.IO.File.DelFile(Management.RealDirectory("Template/System/Model/Field_" + ModelId + "_[" + ListType + "]" + Type + "_" + l.UserID + "_" + ClassID + "ViewSql2.yq"));
                }
                else
                {
                    Base.IO.File.DelFile(Management.RealDirectory("Template/System/Model/Field_" + ModelId + "_[" + ListType + "]" + Type + "_" + l.UserID + "_" + ClassID + "View1.yq"));
                    Base.IO.File.DelFile(Management.RealDirectory("Template/System/Model/Field_" + ModelId + "_[" + ListType + "]" + Type + "_" + l.UserID + "_" + ClassID + "ViewSql1.yq"));
                }
            }
            // The rows are deleted only after the loop, because the loop needs their UserID values
            // to build the file names.
            model.Delete(ClassID, Type, ListType);
        }
        #endregion

        #region 生成管理员所属组独立表模板
        /// <summary>
        /// 生成管理员所属组独立表模板
        /// </summary>
        public void UserCreate(Web.Model.Admin.Content.Model_View ViewModel)
        {
            // List type "3" gets no template. For the other list types the model id is resolved as
            // in ClassDel, and Model_Field.Dispose receives the same keys that make up the
            // template file name.
            if (!ViewModel.ListType.Equals("3"))
            {
                string ModelId = "";
                if (ViewModel.ListType.Equals("0"))
                {
                    if (ViewModel.Type.Equals("0"))
                    {
                        ModelId = Category.GetModelId(ViewModel.ClassID);
                    }
                    else if (ViewModel.Type.Equals("1"))
                    {
                        ModelId = Special.GetModelId(ViewModel.ClassID);
                    }
                }
                else
                {
                    ModelId = ViewModel.ClassID;
                }
                Model_Field.Dispose(ModelId, ViewModel.UserID, ViewModel.ListType, ViewModel.Type, ViewModel.ClassID);
            }
        }
        #endregion

        #region 删除管理员所属组独立表模板
        /// <summary>
        /// 删除管理员所属组独立表模板
        /// </summary>
        public void UserDel(Web.Model.Admin.Content.Model_View ViewModel)
        {
            try
            {
                string ModelId = "";
                if (ViewModel.ListType.Equals("0"))
                {
                    if (ViewModel.Type.Equals("0"))
                    {
                        ModelId = Category.GetModelId(ViewModel.ClassID);
                    }
                    else if (ViewModel.Type.Equals("1"))
                    {
                        ModelId = Special.GetModelId(ViewModel.ClassID);
                    }
                }
                else
                {
                    ModelId = ViewModel.ClassID;
                }
                // The rows are removed before the files. If a lookup or a deletion throws, the
                // catch logs it and the remaining steps are skipped.
                ViewBLL.Delete_User(ViewModel.ClassID, ViewModel.Type, ViewModel.ListType, ViewModel.UserID);
                // File names and the choice between suffix 1 and 2 match those that ClassDel
                // removes, limited here to this one user.
                if (ViewModel.ListType.Equals("1"))
                {
                    Base.IO.File.DelFile(Management.RealDirectory("Template/System/Model/Field_" + ModelId + "_[" + ViewModel.ListType + "]" + ViewModel.Type + "_" + ViewModel.UserID + "_" + ViewModel.ClassID + "View2.yq"));
                    Base.IO.File.DelFile(Management.RealDirectory("Template/System/Model/Field_" + ModelId + "_[" + ViewModel.ListType + "]" + ViewModel.Type + "_" + ViewModel.UserID + "_" + ViewModel.ClassID + "ViewSql2.yq"));
                }
                else
                {
                    Base.IO.File.DelFile(Management.RealDirectory("Template/System/Model/Field_" + ModelId + "_[" + ViewModel.ListType + "]" + ViewModel.Type + "_" + ViewModel.UserID + "_" + ViewModel.ClassID + "View1.yq"));
                    Base.IO.File.DelFile(Management.RealDirectory("Template/System/Model/Field_" + ModelId + "_[" + ViewModel.ListType + "]" + ViewModel.Type + "_" + ViewModel.UserID + "_" + ViewModel.ClassID + "ViewSql1.yq"));
                }
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
        }
        #endregion

        #region 更新表单设置模板
        /// <summary>
        /// 更新表单设置模板
        /// </summary>
        public static void ModiField(string Field, string Type)
        {
            // Commas are stripped before the fun.pnumeric check, so "4,9" is tested as "49". If
            // the check fails, nothing happens.
            if (fun.pnumeric(Field.Replace(",", "")))
            {
                Web.BLL.Admin.Content.Model_View viewbll = new Web.BLL.Admin.Content.Model_View();
                Model_View view = new Model_View();
                // Loads the settings rows that reference these fields; a null result stops the
                // update.
                List<Web.Model.Admin.Content.Model_View> lists = viewbll.ReadListUserID(Field);
                if (lists != null)
                {
                    DataTable site = new DataTable();
                    // With Type "1" the rows for these fields are deleted before the templates are
                    // rebuilt. The list was read beforehand, so the affected users are still
                    // known.
                    if (Type.Equals("1"))
                    {
                        viewbll.Delete(Field);
                    }
                    foreach (Web.Model.Admin.Content.Model_View l in lists)
                    {
                        // For each affected user, all of that user's settings are reloaded and
                        // each one is passed to UserCreate with UserID set explicitly. A user who
                        // appears in several rows is processed once per row.
                        List<Web.Model.Admin.Content.Model_View> ls = viewbll.ReadListOnUserID(l.UserID);
                        if (ls != null)
                        {
                            foreach (Web.Model.Admin.Content.Model_View l2 in ls)
                            {
                                l2.UserID = l.UserID;
                                view.UserCreate(l2);
                            }
                        }
                    }
                    site.Dispose();
                }
            }
        }
        #endregion
    }
}
