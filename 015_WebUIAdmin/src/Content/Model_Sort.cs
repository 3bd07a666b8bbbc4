/*
 * Manages sort definitions of a content model and keeps matching database indexes on the model's
 * table and its "_Special" table in step with them. Column1 holds comma-separated field IDs each
 * followed by asc or desc, and Column2 holds plain field IDs. Before an index is made, the IDs are
 * swapped for bracketed field names from the model's fields. Add, Modi, Del and ModelDel change
 * sort rows and create or drop indexes named after the table and the sort ID. Re_Exist rewrites
 * each sort that uses a given field and rebuilds its indexes.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using Base.Conn;
using Web.BLL.Admin.Content;
using Web.BLL.Admin;
using Base.Cache;
using Base.Log;
using Base.Error;
using Web.Model.Admin.Content;
using Web.BLL.Admin.System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Web.UI.Admin.System;
using Base.Fun;

namespace Web.UI.Admin.Content
{
    public class Model_Sort
    {
        #region 实体对象
        /// <summary>
        /// Shared by the instance methods; the static methods create their own instances.
        /// </summary>
        private Web.BLL.Admin.Content.Model_Sort SortBLL = new Web.BLL.Admin.Content.Model_Sort();
        private FieldMessage FMBLL = new FieldMessage();
        #endregion

        public bool Add(Web.Model.Admin.Content.Model_Sort SortModel)
        {
            bool result = false;
            try
            {
                // Insert returns the stored model; a numeric ID means the row was created and the
                // indexes can be named after it.
                SortModel = SortBLL.Insert(SortModel);
                if (Base.Fun.fun.pnumeric(SortModel.ID))
                {
                    Base.Log.Log.Add(LogType.CmsSortAdd, Web.BLL.TablePrefix.GetTableName("Content_Model_Sort"));
                    string TableName = Model.GetModelTableName(SortModel.ModelID);
                    if (TableName.Length > 0)
                    {
                        string column1 = SortModel.Column1;//保存原来的含desc、asc字段排序值
                        string column2 = "";
                        // Directions are stripped from SortModel.Column1 for ID matching, while
                        // column1 keeps them for the index; the leading comma makes every entry,
                        // including the first, read ",ID ".
                        SortModel.Column1 = SortModel.Column1.Replace(" asc", "").Replace(" desc", "");
                        column1 = "," + column1;
                        List<Web.Model.Admin.Content.Model_Field> fieldlist = Model_Field.GetModel_Field(SortModel.ModelID, "");
                        // Only fields named in either column are kept; wrapping both lists in
                        // commas stops "3" from matching "13".
                        fieldlist = fieldlist.FindAll(f =>
                            ("," + SortModel.Column1 + "," + SortModel.Column2 + ",").Contains("," + f.FieldID + ",")
                        );
                        // This order only affects column2, which is appended in loop order;
                        // column1 keeps its stored order because its IDs are replaced in place.
                        fieldlist.Sort(delegate(Web.Model.Admin.Content.Model_Field f1, Web.Model.Admin.Content.Model_Field f2)
                        {
                            int result1 = f2.IsBaseInfo.CompareTo(f1.IsBaseInfo);
                            if (result1 == 0)
                            {
                                result1 = f1.OrderID.CompareTo(f2.OrderID);
                                if (result1 == 0)
                                {
                                    result1 = int.Parse(f1.FieldID) - int.Parse(f2.FieldID);
                                }
                            }
                            return result1;
                        }); //根据基本信息优先，数据库存储排序及字段ID大小排序，两字段均相同则根据原扩展模型字段ID大小排序
                        foreach (Web.Model.Admin.Content.Model_Field Meojel in fieldlist)
                        {
                            // For example, Column1 "5 desc,3 asc" and Column2 "8", with fields 5,
                            // 3 and 8 named Price, Year and Stock, give column1 ",[Price]
                            // desc,[Year] asc" and column2 "[Stock],".
                            if (("," + SortModel.Column1 + ",").Contains("," + Meojel.FieldID + ",")) column1 = column1.Replace("," + Meojel.FieldID + " ", ",[" + Meojel.FieldName + "] ");
                            if (("," + SortModel.Column2 + ",").Contains("," + Meojel.FieldID + ",")) column2 += "[" + Meojel.FieldName + "],";
                        }
                        // column1 always has its leading comma here, so the indexes are built only
                        // when Column2 matched at least one field.
                        if (column1.Length > 0 && column2.Length > 0)
                        {
                            // Drops column1's leading comma and column2's trailing comma before
                            // both indexes are created.
                            column1 = column1.Substring(1); column2 = column2.Substring(0, column2.Length - 1);
                            // Index names are the table name plus the sort ID, on the main table
                            // and again on its _Special table.
                            FMBLL.AddMdbIndex(TableName, TableName + "_" + SortModel.ID, column1, column2);
                            FMBLL.AddMdbIndex(TableName + "_Special", TableName + "_Special_" + SortModel.ID, column1, column2);
                        }
                    }
                    // True once the sort row exists, even when no table name or index was found.
                    result = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and the method returns false.
                Base.Error.Error.WriteError(ex);
            }
            return result;
        }
        /// <summary>
        /// 修改模型排序
        /// </summary>
        /// <param name="SortModel">实体类</param>
        /// <returns>为true时表示修改成功</returns>
        public bool Modi(Web.Model.Admin.Content.Model_Sort SortModel)
        {
            bool result = false;
            try
            {
                // Update returns the affected row count; nothing else happens when it is zero.
                long i = SortBLL.Update(SortModel);
                if (i > 0)
                {
                    ViewOne(SortModel.ID);
                    Base.Log.Log.Add(LogType.CmsSortModi, Web.BLL.TablePrefix.GetTableName("Content_Model_Sort"));
                    string TableName = Model.GetModelTableName(SortModel.ModelID);
                    if (TableName.Length > 0)
                    {
                        string column1 = SortModel.Column1;
                        string column2 = "";
                        SortModel.Column1 = SortModel.Column1.Replace(" asc", "").Replace(" desc", "");
                        column1 = "," + column1;
                        List<Web.Model.Admin.Content.Model_Field> fieldlist = Model_Field.GetModel_Field(SortModel.ModelID, "");
                        fieldlist = fieldlist.FindAll(f =>
                            ("," + SortModel.Column1 + "," + SortModel.Column2 + ",").Contains("," + f.FieldID + ",")
                        );
                        fieldlist.Sort(delegate(Web.Model.Admin.Content.Model_Field f1, Web.Model.Admin.Content.Model_Field f2)
                        {
                            int result1 = f2.IsBaseInfo.CompareTo(f1.IsBaseInfo);
                            if (result1 == 0)
                            {
                                result1 = f1.OrderID.CompareTo(f2.OrderID);
                                if (result1 == 0)
                                {
                                    result1 = int.Parse(f1.FieldID) - int.Parse(f2.FieldID);
                                }
                            }
                            return result1;
                        }); //根据基本信息优先，数据库存储排序及字段ID大小排序，两字段均相同则根据原扩展模型字段ID大小排序
                        foreach (Web.Model.Admin.Content.Model_Field Meojel in fieldlist)
                        {
                            if (("," + SortModel.Column1 + ",").Contains("," + Meojel.FieldID + ",")) column1 = column1.Replace("," + Meojel.FieldID + " ", ",[" + Meojel.FieldName + "] ");
                            if (("," + SortModel.Column2 + ",").Contains("," + Meojel.FieldID + ",")) column2 += "[" + Meojel.FieldName + "],";
                        }
                        if (column1.Length > 0 && column2.Length > 0)
                        {
                            column1 = column1.Substring(1); column2 = column2.Substring(0, column2.Length - 1);
                            // The old indexes are dropped and then recreated under the same names
                            // with the new columns.
                            FMBLL.DeleteMdbIndex(TableName, TableName + "_" + SortModel.ID);
                            FMBLL.DeleteMdbIndex(TableName+ "_Special", TableName + "_Special_" + SortModel.ID);
                            FMBLL.AddMdbIndex(TableName, TableName + "_" + SortModel.ID, column1, column2);
                            FMBLL.AddMdbIndex(TableName + "_Special", TableName + "_Special_" + SortModel.ID, column1, column2);
                        }
                    }
                    result = true;
                }
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            return result;
        }
        /// <summary>
        /// 删除模型排序
        /// </summary>
        /// <param name="id">类型ID</param>
        /// <returns>为true时表示删除成功</returns>
        public bool Del(string id)
        {
            bool result = false;
            try
            {
                // Every sort row returned for id is handled; the table name comes from the first
                // row's ModelID.
                List<Web.Model.Admin.Content.Model_Sort> modelSortList=SortBLL.ReadList(id);
                if (modelSortList != null)
                {
                    string TableName = Model.GetModelTableName(modelSortList[0].ModelID);
                    if (TableName.Length > 0)
                    {
                        foreach (Web.Model.Admin.Content.Model_Sort Meojel in modelSortList)
                        {
                            // Indexes are dropped before the rows are deleted, while their sort
                            // IDs are still at hand.
                            FMBLL.DeleteMdbIndex(TableName, TableName + "_" + Meojel.ID);
                            FMBLL.DeleteMdbIndex(TableName + "_Special", TableName + "_Special_" + Meojel.ID);
                        }
                    }
                    // True only when the delete affected rows.
                    int i = SortBLL.Delete(id);
                    if (i > 0)
                    {
                        Base.Log.Log.Add(LogType.CmsSortDel, Web.BLL.TablePrefix.GetTableName("Content_Model_Sort"));
                        result = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            return result;
        }
        /// <summary>
        /// 重新验证该模型中的索引字段是否存在，如不存在则剔除该索引字段，并重新与模型字段匹配索引
        /// </summary>
        /// <param name="ModelID">模型ID</param>
        /// <param name="FieldID">字段ID</param>
        public static void Re_Exist(string ModelID, string FieldID)
        {
            try
            {
                Web.BLL.Admin.Content.Model_Sort SortBLL = new Web.BLL.Admin.Content.Model_Sort();
                // Reads every sort of the model; JS_field is loaded once and reused for each sort
                // that needs rebuilding.
                List<Web.Model.Admin.Content.Model_Sort> mList = SortBLL.ReadData(ModelID);
                if (mList != null)
                {
                    FieldMessage FMBLL = new FieldMessage();
                    string TableName = Model.GetModelTableName(ModelID);
                    List<Web.Model.Admin.Content.Model_Field> fieldlist = new List<Web.Model.Admin.Content.Model_Field>();
                    List<Web.Model.Admin.Content.Model_Field> JS_field = Model_Field.GetModel_Field(ModelID, "");//设计该方法的主播含义，所有与该模块有关的扩展字段
                    foreach (Web.Model.Admin.Content.Model_Sort Meojel in mList)
                    {
                        // The matching and removal both need the ", " form with a direction after
                        // the ID; a comma is put before each column so its first field matches too.
                        if (("," + Meojel.Column1).Contains("," + FieldID + " ") || ("," + Meojel.Column2).Contains("," + FieldID + " "))
                        {
                            FMBLL.DeleteMdbIndex(TableName, TableName + "_" + Meojel.ID);
                            FMBLL.DeleteMdbIndex(TableName + "_Special", TableName + "_Special_" + Meojel.ID);
                            string column1 = Meojel.Column1;
                            string column2 = Meojel.Column2, column3 = "";
                            column1 = "," + column1 + " ";
                            // For example, FieldID "3" and Column1 "5 desc,3 asc": ",5 desc,3 asc
                            // " loses ",3 asc", leaving ",5 desc ", then "5 desc". The leading
                            // comma leaves an entry like "13 asc" untouched.
                            column1 = column1.Replace("," + FieldID + " asc", "").Replace("," + FieldID + " desc", "");
                            column1 = column1.Substring(1).Trim();
                            column2 = "," + column2 + " ";
                            column2 = column2.Replace("," + FieldID + " asc", "").Replace("," + FieldID + " desc", "");
                            column2 = column2.Substring(1).Trim();
                            // The reduced columns are saved back to the sort row before the
                            // indexes are rebuilt from them.
                            SortBLL.Update(new Web.Model.Admin.Content.Model_Sort(Meojel.ID, Meojel.ModelID, Meojel.Name, column1, column2));
                            string column0 = column1;//保存含desc、asc的字段排序值
                            // Same translation as in Add: column0 keeps the directions for the
                            // index, while column1 without them is used for matching.
                            column1 = column1.Replace(" asc", "").Replace(" desc", "");
                            column0 = "," + column0;
                            fieldlist = JS_field.FindAll(f =>
                                ("," + column1 + "," + column2 + ",").Contains("," + f.FieldID + ",")
                            );
                            foreach (Web.Model.Admin.Content.Model_Field Meojel1 in fieldlist)
                            {
                                if (("," + column1 + ",").Contains("," + Meojel1.FieldID + ",")) column0 = column0.Replace("," + Meojel1.FieldID + " ", ",[" + Meojel1.FieldName + "] ");
                                if (("," + column2 + ",").Contains("," + Meojel1.FieldID + ",")) column3 += "[" + Meojel1.FieldName + "],";
                            }
                            // column0 always starts with a comma, so new indexes are made only
                            // when some Column2 field remains; otherwise the sort is left without
                            // indexes.
                            if (column0.Length > 0 && column3.Length > 0)
                            {
                                column0 = column0.Substring(1); column3 = column3.Substring(0, column3.Length - 1);
                                FMBLL.AddMdbIndex(TableName, TableName + "_" + Meojel.ID, column0, column3);
                                FMBLL.AddMdbIndex(TableName + "_Special", TableName + "_Special_" + Meojel.ID, column0, column3);
                            }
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
        /// 删除该模块下的模型排序
        /// </summary>
        /// <param name="ModelID">模型编号</param>
        /// <returns>为true时表示删除成功</returns>
        public static bool ModelDel(string ModelID)
        {
            bool result = false;
            try
            {
                Web.BLL.Admin.Content.Model_Sort SortBLL = new Web.BLL.Admin.Content.Model_Sort();
                FieldMessage FMBLL = new FieldMessage();
                List<Web.Model.Admin.Content.Model_Sort> mList = SortBLL.ReadData(ModelID);
                if (mList != null)
                {
                    // mList is read before the rows are deleted because its sort IDs name the
                    // indexes to drop.
                    SortBLL.DeleteModel(ModelID);
                    Base.Log.Log.Add(LogType.CmsSortDel, Web.BLL.TablePrefix.GetTableName("Content_Model_Sort"));
                    string TableName = Model.GetModelTableName(ModelID);
                    if (TableName.Length > 0)
                    {
                        foreach (Web.Model.Admin.Content.Model_Sort Meojel in mList)
                        {
                            FMBLL.DeleteMdbIndex(TableName, TableName + "_" + Meojel.ID);
                            FMBLL.DeleteMdbIndex(TableName + "_Special", TableName + "_Special_" + Meojel.ID);
                        }
                        // True only when the model still has a table name; the sort rows are
                        // already deleted either way.
                        result = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            return result;
        }
        public string View(string ModelID)
        {
            // Returns the business layer's rendering of the model's sorts as a string.
            return SortBLL.View(ModelID);
        }
        /// <summary>
        /// 读取指定模型ID下的排序属性
        /// </summary>
        /// <param name="ModelID">模型ID</param>
        /// <returns>指定模型ID下的排序属性</returns>
        public static List<Web.Model.Admin.Content.Model_Sort> ReadData(string ModelID)
        {
            Web.BLL.Admin.Content.Model_Sort SortBLL = new Web.BLL.Admin.Content.Model_Sort();
            return SortBLL.ReadData(ModelID);
        }
        /// <summary>
        /// 读取指定ID的排序属性
        /// </summary>
        /// <param name="ID">排序ID</param>
        /// <returns>指定ID的排序属性</returns>
        public Web.Model.Admin.Content.Model_Sort ViewOne(string ID)
        {
            // Returns the sort with this ID as read by the business layer.
            return SortBLL.ReadOne(ID);
        }
    }
}
