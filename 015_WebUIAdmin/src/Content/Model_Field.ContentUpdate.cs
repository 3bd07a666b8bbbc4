/*
 * Keeps a parent content record and the rows of its content-model tables in step.
 * UpdateContentArti runs when a record's column or special changes: for each linked model it reads
 * the referenced rows and binds them to the new target. Rows bound elsewhere are copied with
 * Arti_Pic.UpdatePic_Copy; other rows are updated in place. ModiUpdate runs when a record is
 * edited: it rebuilds the parent's list column from the rows bound to that record and deletes
 * listed rows that are not bound. Both store the visible IDs comma-joined in the parent table's
 * column named by Arti_Openmodel.FieldName.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Collections.Generic;
using Base.Fun;
using Base.Conn;
using Base.Error;
using Web.BLL.Admin.Content;
using Web.Model.Admin.Content;
using Web.Model.Admin;
using FieldModel = Web.Model.Admin.Content.Model_Field;

namespace Web.UI.Admin.Content
{
    public partial class Model_Field
    {
        #region 内容模块实现
        /// <summary>
        /// 更改栏目或信息类型时调用
        /// </summary>
        /// <param name="ContentModelID">文章模型和文章内容</param>
        /// <param name="Type">0为栏目 1为专题</param>
        /// <param name="classID">栏目ID或专题ID</param>
        /// <param name="newid">文章IDID</param>
        public static void UpdateContentArti(List<Arti_Openmodel> ContentModelID, string Type, string classID, string newid, string TableName)
        {
            // One connection serves every model in the list, so all reads, copies and updates
            // below share it.
            using (Database db = new Database())
            {
                try
                {
                    // An empty list does nothing and leaves the parent record untouched.
                    if (ContentModelID.Count > 0)
                    {
                        string ModelTableName = "";
                        foreach (Arti_Openmodel Openmodel in ContentModelID)
                        {
                            // FieldValue must be a comma-separated ID list; removing the commas
                            // and testing the rest as numeric rejects any entry with other
                            // characters, e.g. "12,15" passes as "1215", so it can be spliced into
                            // the IN clause below.
                            if (fun.pnumeric(Openmodel.ModelID) && fun.pnumeric(Openmodel.FieldValue.Replace(",", "")))
                            {
                                ModelTableName = Model.GetModelTableName(Openmodel.ModelID);
                                // These hold the actual column names of the system fields found in
                                // the loop below; a name left empty means the model has no such
                                // system column.
                                string artiidName = "";
                                string catidName = "";
                                string fieldName = "";
                                string isdelName = "";
                                string statusName = "";
                                string isauditName = "";
                                // Type "1" sends rows to the special-topic copy of the model table
                                // rather than the column table.
                                if (Type.Equals("1"))
                                {
                                    ModelTableName = ModelTableName + "_Special";
                                }
                                // Only fields that are system fields or not disabled, and not of
                                // type "id", take part, so the generated INSERT never writes the
                                // identity column.
                                List<FieldModel> field = Content_Model_FieldView(Openmodel.ModelID, delegate(FieldModel f) { return (f.IsSys == 1 || f.IsDisable == 0) && f.FieldType != "id"; });
                                StringBuilder fildstr = new StringBuilder();
                                StringBuilder valuestr = new StringBuilder();

                                // Builds two parallel lists in the same order: fildstr names every
                                // column and valuestr gives the SELECT expression for it, so
                                // position N in one matches position N in the other.
                                foreach (FieldModel fie in field)
                                {
                                    fildstr.Append("[" + fie.FieldName + "],");
                                    // A system artiid column gets the new record ID when newid is
                                    // numeric, otherwise classID; every other system marker below
                                    // is matched the same way by FieldType with IsSys 1.
                                    if (fie.FieldType.Equals("artiid"))
                                    {
                                        if (fie.IsSys.Equals(1))
                                        {
                                            artiidName = fie.FieldName;
                                            if (fun.pnumeric(newid))
                                                valuestr.Append(newid + ",");
                                            else
                                                valuestr.Append(classID + ",");
                                            continue;
                                        }
                                    }
                                    // A system catid column always takes classID in the copy.
                                    if (fie.FieldType.Equals("catid"))
                                    {
                                        if (fie.IsSys.Equals(1))
                                        {
                                            catidName = fie.FieldName;
                                            valuestr.Append(classID + ",");
                                            continue;
                                        }
                                    }
                                    // A system field column takes the FieldID of the model link
                                    // being processed.
                                    if (fie.FieldType.Equals("field"))
                                    {
                                        if (fie.IsSys.Equals(1))
                                        {
                                            fieldName = fie.FieldName;
                                            valuestr.Append(Openmodel.FieldID + ",");
                                            continue;
                                        }
                                    }
                                    // The isdel, status and isaudit columns are copied unchanged;
                                    // their names are recorded only so the SELECT below can read
                                    // them for the visibility test.
                                    if (fie.FieldType.Equals("isdel"))
                                    {
                                        if (fie.IsSys.Equals(1))
                                        {
                                            isdelName = fie.FieldName;
                                            valuestr.Append("[" + fie.FieldName + "],");
                                            continue;
                                        }
                                    }
                                    if (fie.FieldType.Equals("status"))
                                    {
                                        if (fie.IsSys.Equals(1))
                                        {
                                            statusName = fie.FieldName;
                                            valuestr.Append("[" + fie.FieldName + "],");
                                            continue;
                                        }
                                    }
                                    if (fie.FieldType.Equals("isaudit"))
                                    {
                                        if (fie.IsSys.Equals(1))
                                        {
                                            isauditName = fie.FieldName;
                                            valuestr.Append("[" + fie.FieldName + "],");
                                            continue;
                                        }
                                    }
                                    // Any other column, including non-system fields that share a
                                    // marker type, copies its own value from the source row.
                                    valuestr.Append("[" + fie.FieldName + "],");
                                }
                                // Reads only the rows listed in FieldValue, with the binding
                                // columns, ID and whichever visibility columns the model has.
                                DataTable dt = db.GetData("SELECT [" + catidName + "],[" + artiidName + "],[" + fieldName + "],[ID]" + (isdelName.Length > 0 ? ",[" + isdelName + "]" : "") + (statusName.Length > 0 ? ",[" + statusName + "]" : "") + (isauditName.Length > 0 ? ",[" + isauditName + "]" : "") + " FROM [" + ModelTableName + "] Where id in(" + Openmodel.FieldValue + ")");
                                if (dt.Rows.Count > 0)
                                {
                                    StringBuilder upID = new StringBuilder();
                                    string newpicid = "";
                                    // exist decides whether a row's ID is published in the parent
                                    // list; rows that fail it are still moved or copied, just not
                                    // listed.
                                    bool exist = true;
                                    for (int i = 0; i < dt.Rows.Count; i++)
                                    {
                                        exist = true;
                                        // A row is hidden when isdel is "1", when status is
                                        // anything other than "0", or when isaudit is "0"; each
                                        // test applies only if the model has that column.
                                        if (isdelName.Length > 0 && dt.Rows[i][isdelName].ToString().Equals("1"))
                                        {
                                            exist = false;
                                        }
                                        if (exist && statusName.Length > 0 && !dt.Rows[i][statusName].ToString().Equals("0"))
                                        {
                                            exist = false;
                                        }
                                        if (exist && isauditName.Length > 0 && dt.Rows[i][isauditName].ToString().Equals("0"))
                                        {
                                            exist = false;
                                        }
                                        // A row whose artiid and field are numeric and whose
                                        // artiid is not 18 characters long is already bound, so it
                                        // is copied rather than moved; any other row is updated in
                                        // place in the else branch.
                                        if (fun.pnumeric(dt.Rows[i][artiidName].ToString()) && fun.pnumeric(dt.Rows[i][fieldName].ToString()) && dt.Rows[i][artiidName].ToString().Trim().Length != 18)
                                        {
                                            // Rows whose catid equals Type, artiid equals classID
                                            // and field equals the target ID are skipped, and they
                                            // are not added to upID either.
                                            if (dt.Rows[i][catidName].ToString().Equals(Type) && dt.Rows[i][artiidName].ToString().Equals(classID) && dt.Rows[i][fieldName].ToString().Equals(fun.pnumeric(newid) ? newid : classID))
                                                continue;
                                            // INSERT ... SELECT from the same table with the value
                                            // expressions built above copies the row with new
                                            // binding values; GetNewID returns the new row's ID,
                                            // which replaces the old one in the parent list.
                                            newpicid = db.GetNewID("INSERT INTO [" + ModelTableName + "](" + fildstr.ToString().TrimEnd(',') + ") Select " + valuestr.ToString().TrimEnd(',') + " From [" + ModelTableName + "] Where id=" + dt.Rows[i]["ID"].ToString()).ToString();
                                            if (exist)
                                                upID.Append(newpicid + ",");
                                            // Pictures belonging to the source row are copied to
                                            // the new row.
                                            Arti_Pic.UpdatePic_Copy(ModelTableName, classID, dt.Rows[i]["ID"].ToString(), newpicid);
                                        }
                                        else
                                        {
                                            // For an in-place move the row keeps its ID, so that
                                            // ID goes into the list.
                                            if (exist)
                                                upID.Append(dt.Rows[i]["ID"].ToString() + ",");
                                            // Rebinds the row to classID, the link's FieldID and
                                            // the target ID, using the same target choice as the
                                            // INSERT (newid when numeric, otherwise classID).
                                            db.ExeSql("UPDATE [" + ModelTableName + "] SET [" + catidName + "] =" + classID + ",[" + fieldName + "]=" + Openmodel.FieldID + ",[" + artiidName + "]=" + (fun.pnumeric(newid) ? newid : classID) + " WHERE id=" + dt.Rows[i]["ID"].ToString());
                                        }

                                    }
                                    // The parent column is written only when at least one row is
                                    // visible; otherwise it keeps its previous value.
                                    if (upID.Length > 0)
                                    {
                                        // A numeric newid selects the parent by its own ID;
                                        // otherwise every parent in the special (Type "1") or
                                        // column matching classID gets the same list.
                                        if (fun.pnumeric(newid))
                                            db.ExeSql("Update [" + TableName + "] set [" + Openmodel.FieldName + "]='" + upID.ToString().TrimEnd(',') + "' Where [id]=" + newid);
                                        else
                                        {
                                            if (Type.Equals("1"))
                                                db.ExeSql("Update [" + TableName + "] set [" + Openmodel.FieldName + "]='" + upID.ToString().TrimEnd(',') + "' Where [SpecialID]=" + classID);
                                            else
                                                db.ExeSql("Update [" + TableName + "] set [" + Openmodel.FieldName + "]='" + upID.ToString().TrimEnd(',') + "' Where [ClassID]=" + classID);
                                        }
                                    }

                                }
                                // The builders and table are released before the next model link
                                // is processed.
                                fildstr.Remove(0, fildstr.Length);
                                valuestr.Remove(0, valuestr.Length);
                                dt.Clear();
                                dt.Dispose();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception is logged and not rethrown, so the caller sees no failure and
                    // later model links in the list are skipped.
                    Error.WriteError(ex);
                }
            }
        }

        /// <summary>
        /// 修改信息时调用
        /// </summary>
        public static void ModiUpdate(string TableName, string Type, string ClassID, string ID, List<Arti_Openmodel> ContentModelID)
        {
            // With no model links nothing is read, written or deleted.
            if (ContentModelID.Count > 0)
            {
                string ModelTableName = "";
                // ModelCont starts as the IDs listed in the edited record's FieldValue; bound rows
                // are removed from it, leaving the unbound ones to delete.
                List<string> ModelCont = new List<string>();
                // UpID is shared across model links and cleared before each one, so every parent
                // column receives only its own model's IDs.
                StringBuilder UpID = new StringBuilder();
                Database db = new Database();
                foreach (Arti_Openmodel Open in ContentModelID)
                {
                    // Links are skipped unless ModelID and ClassID are both numeric, because both
                    // are spliced into SQL below.
                    if (fun.pnumeric(Open.ModelID) && fun.pnumeric(ClassID))
                    {
                        ModelCont = new List<string>(Open.FieldValue.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                        ModelTableName = Model.GetModelTableName(Open.ModelID);
                        // Each GetModelName call looks up the column name that carries the given
                        // system marker for this model.
                        string catidName = GetModelName(Open.ModelID, "catid", "");
                        string artiidName = GetModelName(Open.ModelID, "artiid", "");
                        string fieldName = GetModelName(Open.ModelID, "field", "");
                        string isdelName = GetModelName(Open.ModelID, "isdel", "");
                        string statusName = GetModelName(Open.ModelID, "status", "");
                        string isauditName = GetModelName(Open.ModelID, "isaudit", "");
                        DataTable dttemp = new DataTable();
                        if (Type.Equals("1"))
                        {
                            ModelTableName = ModelTableName + "_Special";
                        }
                        // Selects the rows bound to this record by column, link FieldID and record
                        // ID (or ClassID when ID is not numeric), ordered by ID so the list keeps
                        // a stable order.
                        dttemp = db.GetData("Select [ID]" + (isdelName.Length > 0 ? ",[" + isdelName + "]" : "") + (statusName.Length > 0 ? ",[" + statusName + "]" : "") + (isauditName.Length > 0 ? ",[" + isauditName + "]" : "") + " From [" + ModelTableName + "] Where [" + catidName + "]=" + ClassID + " and [" + fieldName + "]=" + Open.FieldID + " and [" + artiidName + "]=" + (fun.pnumeric(ID) ? ID : ClassID) + " order by [id]");
                        UpID.Remove(0, UpID.Length);
                        bool exist = true;
                        foreach (DataRow dr in dttemp.Rows)
                        {
                            // Same visibility rules as UpdateContentArti: hidden if isdel is "1",
                            // status is not "0", or isaudit is "0".
                            exist = true;
                            if (isdelName.Length > 0 && dr[isdelName].ToString().Equals("1"))
                            {
                                exist = false;
                            }
                            if (exist && statusName.Length > 0 && !dr[statusName].ToString().Equals("0"))
                            {
                                exist = false;
                            }
                            if (exist && isauditName.Length > 0 && dr[isauditName].ToString().Equals("0"))
                            {
                                exist = false;
                            }
                            if (exist)
                                UpID.Append(dr["ID"].ToString() + ",");
                            // Every bound row is removed from ModelCont whether visible or not, so
                            // hidden bound rows are never deleted.
                            ModelCont.Remove(dr["ID"].ToString());
                        }
                        dttemp.Dispose();
                        // Unlike UpdateContentArti, the parent column is always written, even with
                        // an empty string when no bound row is visible.
                        if (fun.pnumeric(ID))
                            db.ExeSql("Update [" + TableName + "] set [" + Open.FieldName + "]='" + UpID.ToString().TrimEnd(',') + "' Where [ID]=" + ID);
                        else
                        {
                            if (Type.Equals("1"))
                                db.ExeSql("Update [" + TableName + "] set [" + Open.FieldName + "]='" + UpID.ToString().TrimEnd(',') + "' Where [SpecialID]=" + ClassID);
                            else
                                db.ExeSql("Update [" + TableName + "] set [" + Open.FieldName + "]='" + UpID.ToString().TrimEnd(',') + "' Where [ClassID]=" + ClassID);
                        }
                        // Non-numeric leftovers are dropped so only numeric IDs reach the IN list.
                        // Example: FieldValue "5,7,9" with rows 5 and 9 bound and row 9 marked
                        // isdel "1" writes "5" to the parent and deletes row 7.
                        ModelCont.RemoveAll(delegate(string s) { return !fun.pnumeric(s.Trim()); });
                        if (ModelCont.Count > 0)
                            db.ExeSql("Delete From [" + ModelTableName + "] Where [id] in (" + string.Join(",", ModelCont.ToArray()) + ")");
                    }
                }
                // The connection is disposed only after every model link has been processed.
                db.Dispose();
            }
        }
        #endregion
    }
}
