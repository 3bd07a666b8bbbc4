/*
 * Deletes, recycles, restores, moves and copies content records of a model in category (Type 0) or
 * special (Type 1) tables. The public Del overloads check their arguments in different ways and
 * all call DelRows, which recurses into embedded models. Both Restore overloads call RestoreRows.
 * ArtiMove, ArtiPush and ArtiPushLink build new records with CopyRow. Most operations write a log
 * entry and hand back JavaScript that the admin page runs to reload a list or regenerate pages.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using Base.Conn;
using Base.Fun;
using Base.Log;
using MF = Web.Model.Admin.Content.Model_Field;
using ArtiInfo = Web.Model.Admin.Arti;

namespace Web.UI.Admin
{
    public partial class Arti
    {
        #region 删除与还原
        /// <summary>
        /// 删除或放入回收站：IsRecycle 为真且模型有回收站字段时只做标记，否则删除记录、
        /// 已生成的文件、附件与嵌入模型中的子信息。ClassID、FieldID 为数字时只处理其中的信息；
        /// IDs 为空时处理栏目（或嵌入字段）下的全部信息
        /// </summary>
        static bool DelRows(string ModelID, string IDs, string Type, string ClassID, string FieldID, bool IsRecycle, ref string Script)
        {
            List<MF> fields = Fields(ModelID);
            string table = TableName(ModelID, Type);
            if (table.Length == 0) return false;
            // Column names come from the model's field kinds, so a condition whose field the model
            // lacks is left out.
            string cat = Col(fields, "catid"), fieldCol = Col(fields, "field"), del = Col(fields, "isdel"), ids = Ids(IDs);
            List<string> where = new List<string>();
            if (ids.Length > 0) where.Add("[ID] in(" + ids + ")");
            if (fun.pnumeric(ClassID) && cat.Length > 0) where.Add("[" + cat + "]=" + long.Parse(ClassID));
            if (fun.pnumeric(FieldID) && fieldCol.Length > 0) where.Add("[" + fieldCol + "]=" + long.Parse(FieldID));
            // Refuses when there is neither an ID list nor a numeric ClassID. For example, IDs "",
            // ClassID "" and FieldID "5" gives one condition but still returns false, so a field
            // filter alone never clears the table.
            if (where.Count == 0 || (ids.Length == 0 && !fun.pnumeric(ClassID))) return false;
            string w = " Where " + string.Join(" and ", where.ToArray());
            using (Database db = new Database())
            {
                // The rows are read first so that each one can be cleaned up before the single
                // bulk statement below.
                DataTable dt = db.GetData("Select [ID]" + (cat.Length > 0 ? ",[" + cat + "]" : "") + " From [" + table + "]" + w);
                foreach (DataRow dr in dt.Rows)
                {
                    string id = dr[0].ToString();
                    // Resolves the URL, template, domain and class of the row for file cleanup and
                    // child lookup.
                    ArtiInfo a = ArtiCreateUrl(ModelID, table, Type, id);
                    // 已生成的静态页在放入回收站与删除时都要去掉
                    if (a.Url.Length > 0 && a.TemPlate.Length > 0) NoTable.DelFile.ArtiDelFile(a.Url, a.TemPlate, a.DoMainID);
                    // Recycling only marks the row and keeps children, attachments and pictures so
                    // that a restore finds them intact.
                    if (!(IsRecycle && del.Length > 0))
                    {
                        // For each embedded-model field, the text before '|' in Parameters is the
                        // child model. Every child under this class and field is deleted outright,
                        // never recycled, with no ID list.
                        foreach (MF f in fields.FindAll(m => m.FieldType == "openmodel"))
                        {
                            string child = "";
                            DelRows(f.Parameters.Split('|')[0], "", Type, fun.IsZero(a.ClassID), f.FieldID, false, ref child);
                        }
                        foreach (MF f in fields.FindAll(m => m.FieldType == "filelist"))
                        {
                            // The row is reread for each file-list field, and each attachment ID
                            // in its value is deleted.
                            DataTable fdt = ReadRow(table, "ID", id);
                            foreach (string fid in Ids(Value(fdt, f.FieldName)).Split(','))
                            {
                                if (fid.Length > 0) ArtiFun.File.Del(fid);
                            }
                        }
                        // Picture records of the row are updated only on real deletion, like
                        // children and attachments.
                        Arti_Pic.UpdatePic(table, fun.IsZero(a.ClassID), id, new List<string>(), 2);
                    }
                }
                // The same clause w drives both the select and this statement, so it covers
                // exactly the rows cleaned above.
                if (IsRecycle && del.Length > 0) db.ExeSql("Update [" + table + "] set [" + del + "]=1" + w);
                else db.ExeSql("Delete From [" + table + "]" + w);
                // A reload script is set only when a whole class was cleared. ClassID 12, Type 0
                // and FieldID 5 give "$('#flex12_0_5').flexReload();".
                if (dt.Rows.Count > 0 && ids.Length == 0 && fun.pnumeric(ClassID))
                {
                    Script = "$('#flex" + ClassID + "_" + Type + (fun.pnumeric(FieldID) ? "_" + FieldID : "") + "').flexReload();";
                }
                dt.Dispose();
            }
            // Logs recycle or delete by the same test as above, even when no row matched.
            Log.Add(IsRecycle && del.Length > 0 ? LogType.回收站 : LogType.Del, table);
            return true;
        }

        /// <summary>
        /// 删除栏目(Type=0)或专题(Type=1)中的信息；IDs 为空时清空栏目
        /// </summary>
        public static bool Del(string ClassID, string IDs, string Type, string FieldID, bool IsRecycle, out string Script)
        {
            Script = "";
            string modelID = GetModelID(Type, ClassID, FieldID);
            // With a numeric FieldID the class is blanked, so rows are matched by the embedded
            // field only. An empty IDs then fails the guard in DelRows.
            return fun.pnumeric(modelID) && DelRows(modelID, IDs, Type, fun.pnumeric(FieldID) ? "" : ClassID, FieldID, IsRecycle, ref Script);
        }

        /// <summary>
        /// 按模型删除信息（全部内容列表）；ClassID、FieldID 为数字时只删其中的信息，
        /// IsCheckUser 为真时只删本人录入的
        /// </summary>
        public static bool Del(string ModelID, string IDs, string Type, out string Script, bool IsRecycle, bool IsCheckUser, string ClassID, string FieldID, bool IsAll)
        {
            Script = "";
            string ids = Ids(IDs);
            // For a user who is not a super administrator, only IDs whose adduser value equals the
            // current user name are kept.
            if (IsCheckUser && !Manager.Users.UserSuperAdmin())
            {
                List<string> own = new List<string>();
                foreach (string id in ids.Split(','))
                {
                    if (id.Length > 0 && Value(ReadRow(TableName(ModelID, Type), "ID", id), Col(Fields(ModelID), "adduser")).Equals(UserName())) own.Add(id);
                }
                ids = string.Join(",", own.ToArray());
            }
            // An empty list is accepted only for IsAll on a numeric class, which clears that
            // class.
            if (ids.Length == 0 && !(IsAll && fun.pnumeric(ClassID))) return false;
            return DelRows(ModelID, ids, Type, ClassID, FieldID, IsRecycle, ref Script);
        }

        /// <summary>
        /// 按模型删除记录（表单、图片组等）；IsDelField 为真时模型不带回收站也直接删除
        /// </summary>
        public static bool Del(string ModelID, string IDs, string Type, ref string Script, bool IsRecycle, bool IsDelField)
        {
            // Needs a non-empty ID list. IsDelField forces real deletion even when the model has a
            // recycle field.
            return Ids(IDs).Length > 0 && DelRows(ModelID, IDs, Type, "", "", IsRecycle && !IsDelField, ref Script);
        }

        /// <summary>
        /// 删除栏目或专题时删除其中的全部信息（模型 ModelID）
        /// </summary>
        public static bool Del(string ClassID, string ModelID, string Type, string FieldID, string IDs, bool IsRecycle)
        {
            string script = "";
            if (!fun.pnumeric(ModelID)) ModelID = GetModelID(Type, ClassID, FieldID);
            // ClassID must be numeric, and IDs may be empty to remove everything in the class.
            return fun.pnumeric(ModelID) && fun.pnumeric(ClassID) && DelRows(ModelID, IDs, Type, ClassID, FieldID, IsRecycle, ref script);
        }

        /// <summary>
        /// Clears the recycle flag on the listed IDs and builds one CreateHtml call per restored
        /// page. It needs a table, an isdel column and a non-empty ID list.
        /// </summary>
        static bool RestoreRows(string ModelID, string IDs, string Type, string ClassID, ref string Script)
        {
            List<MF> fields = Fields(ModelID);
            string table = TableName(ModelID, Type), del = Col(fields, "isdel"), ids = Ids(IDs);
            if (table.Length == 0 || del.Length == 0 || ids.Length == 0) return false;
            using (Database db = new Database())
            {
                db.ExeSql("Update [" + table + "] set [" + del + "]=0 Where [ID] in(" + ids + ")");
            }
            StringBuilder js = new StringBuilder();
            foreach (string id in ids.Split(','))
            {
                ArtiInfo a = ArtiCreateUrl(ModelID, table, Type, id);
                // The class stored in the row wins, and the caller's ClassID is only a fallback.
                string cid = fun.pnumeric(a.ClassID) ? a.ClassID : ClassID;
                if (a.IsCreate && a.Url.Length > 0) js.Append("CreateHtml({action:'contentone',classid:'" + cid + "',specialid:'" + cid + "',id:'" + id + "',ClassType:'" + Type + "'},1);");
            }
            Script = js.ToString();
            Log.Add(LogType.还原, table);
            return true;
        }

        /// <summary>
        /// 从回收站还原栏目或专题中的信息，Script 返回重新生成的脚本
        /// </summary>
        public static bool Restore(string ClassID, string IDs, string Type, string FieldID, ref string Script)
        {
            return RestoreRows(GetModelID(Type, ClassID, FieldID), IDs, Type, ClassID, ref Script);
        }

        /// <summary>
        /// 从回收站还原模型中的信息，返回重新生成的脚本
        /// </summary>
        public static string Restore(string ModelID, string IDs, string Type)
        {
            string script = "";
            // The success flag is dropped, so an empty script means either failure or nothing to
            // regenerate.
            RestoreRows(ModelID, IDs, Type, "", ref script);
            return script;
        }
        #endregion

        #region 移动与推送
        /// <summary>
        /// 把栏目 FromClassID 中的全部信息移到 ToClassID（同一模型）
        /// </summary>
        public static bool MoveClassid(string FromClassID, string ToClassID, string ModelID, string Type)
        {
            List<MF> fields = Fields(ModelID);
            string table = TableName(ModelID, Type), cat = Col(fields, "catid");
            if (table.Length == 0 || cat.Length == 0 || !fun.pnumeric(FromClassID) || !fun.pnumeric(ToClassID)) return false;
            using (Database db = new Database())
            {
                // Picture records are moved per row before the category update. After the update
                // this select would find nothing.
                DataTable dt = db.GetData("Select [ID] From [" + table + "] Where [" + cat + "]=@From", db.CreateParameter("@From", FromClassID, DbType.Int64));
                foreach (DataRow dr in dt.Rows) Arti_Pic.UpdatePic_Move(table, FromClassID, dr[0].ToString(), ToClassID);
                db.ExeSql("Update [" + table + "] set [" + cat + "]=@To Where [" + cat + "]=@From", db.CreateParameter("@To", ToClassID, DbType.Int64), db.CreateParameter("@From", FromClassID, DbType.Int64));
                dt.Dispose();
            }
            Log.Add(LogType.Move, table);
            return true;
        }

        /// <summary>
        /// 复制信息到另一栏目或专题，返回新ID；Link 为真时只建立指向原信息地址的链接
        /// </summary>
        static string CopyRow(Database db, string ModelID, string FromType, string ID, string ToClassID, string ToType, bool Link, string AddUser)
        {
            List<MF> fields = Fields(ModelID);
            string from = TableName(ModelID, FromType), to = TableName(ModelID, ToType);
            DataTable dt = ReadRow(from, "ID", ID);
            // A missing source row gives "" and nothing is inserted.
            if (dt.Rows.Count == 0) return "";
            ArtiInfo src = ArtiCreateUrl(ModelID, from, FromType, ID);
            List<string> cols = new List<string>();
            List<DbParameter> ps = new List<DbParameter>();
            foreach (MF f in fields)
            {
                // The id field is skipped so the database assigns a new ID. Fields whose column is
                // not in the row are also skipped.
                if (f.FieldType == "id" || !dt.Columns.Contains(f.FieldName)) continue;
                object v = dt.Rows[0][f.FieldName];
                switch (f.FieldType)
                {
                    case "catid": v = long.Parse(ToClassID); break;
                    // A copy taken from the recycle bin must not stay hidden.
                    case "isdel": v = 0; break;
                    // The source author is kept unless an AddUser is given, as for links.
                    case "adduser": if (AddUser.Length > 0) v = AddUser; break;
                    case "addtime":
                    case "updatetime": v = DateTime.Now; break;
                    case "url":
                        // 链接指向原信息；复制的信息按目标栏目的地址规则重新生成
                        if (Link) v = src.Url;
                        else
                        {
                            // A copy starts with the target class's file-name rule. Placeholders
                            // in it are expanded after the insert.
                            string rule = ToType.Equals("1") ? Special.GetSpecialFormatFileName(ToClassID) : Category.GetClassFormatFileName(ToClassID);
                            v = rule.Length > 0 ? rule : "";
                        }
                        break;
                    // A link gets no template, embedded children or attachments of its own.
                    case "template": if (Link) v = ""; break;
                    case "openmodel":
                    case "filelist": if (Link) v = ""; break;
                }
                cols.Add(f.FieldName);
                // Parameters are named @F0, @F1 and so on in column order, so they line up with
                // cols.
                ps.Add(db.CreateParameter("@F" + ps.Count, v));
            }
            StringBuilder vals = new StringBuilder();
            foreach (var p in ps) vals.Append("," + p.ParameterName);
            // Columns Title and ClassID give "INSERT INTO [t]([Title],[ClassID]) VALUES(@F0,@F1)".
            // The new ID is read back from the insert.
            string newID = db.GetNewID_List("INSERT INTO [" + to + "]([" + string.Join("],[", cols.ToArray()) + "]) VALUES(" + vals.ToString().TrimStart(',') + ")", ps).ToString();
            if (fun.pnumeric(newID))
            {
                string urlCol = Col(fields, "url");
                string url = Value(ReadRow(to, "ID", newID), urlCol);
                // A URL still containing '[' is a format rule and is expanded for the new ID.
                // Pictures are copied only for real copies.
                if (!Link && url.Contains("[")) ContentUrl.ContentUrlFormat(db, ToType, url, urlCol, ToClassID, ModelID, to, newID);
                if (!Link) Arti_Pic.UpdatePic_Copy(from, fun.IsZero(src.ClassID), ID, newID);
            }
            dt.Dispose();
            return fun.pnumeric(newID) ? newID : "";
        }

        /// <summary>
        /// 目标栏目或专题中可以接收本模型信息的ID（有添加权限且使用同一模型）
        /// </summary>
        static List<string> Targets(string ModelID, string ToIDs, string ToType)
        {
            List<string> list = new List<string>();
            foreach (string c in Ids(ToIDs).Split(','))
            {
                // A target is kept only if it uses the same model and the user may add content
                // there. The order of ToIDs is kept.
                if (c.Length > 0 && GetModelID(ToType, c, "").Equals(ModelID) && Manager.CatagroyPermissions.AddContent(c, ToType, true)) list.Add(c);
            }
            return list;
        }

        /// <summary>
        /// Returns a CreateHtml call for one record that is set to generate and has a URL, or "".
        /// </summary>
        static string CreateScript(string ModelID, string Type, string ClassID, string ID)
        {
            ArtiInfo a = ArtiCreateUrl(ModelID, TableName(ModelID, Type), Type, ID);
            return a.IsCreate && a.Url.Length > 0 ? "CreateHtml({action:'contentone',classid:'" + ClassID + "',specialid:'" + ClassID + "',id:'" + ID + "',ClassType:'" + Type + "'},1);" : "";
        }

        /// <summary>
        /// 移动信息到另一栏目(ToType=0)或专题(ToType=1)；跨栏目类型时移到对应的数据表。返回后续脚本，失败时为空
        /// </summary>
        public string ArtiMove(string Type, string ClassID, string ModelID, string IDs, string ToIDs, string ToType)
        {
            if (!fun.pnumeric(ModelID)) ModelID = GetModelID(Type, ClassID, "");
            List<string> targets = Targets(ModelID, ToIDs, ToType);
            string ids = Ids(IDs);
            if (targets.Count == 0 || ids.Length == 0) return "";
            // Only the first permitted target is used.
            string to = targets[0], from = TableName(ModelID, Type), cat = Col(Fields(ModelID), "catid");
            StringBuilder js = new StringBuilder();
            using (Database db = new Database())
            {
                foreach (string id in ids.Split(','))
                {
                    ArtiInfo old = ArtiCreateUrl(ModelID, from, Type, id);
                    // The old static page is removed first because the address may change after
                    // the move.
                    if (old.Url.Length > 0 && old.TemPlate.Length > 0) NoTable.DelFile.ArtiDelFile(old.Url, old.TemPlate, old.DoMainID);
                    string newID = id;
                    // Same kind of target: the category column is updated in place, pictures
                    // follow, and the ID stays the same.
                    if (Type.Equals(ToType))
                    {
                        db.ExeSql("Update [" + from + "] set [" + cat + "]=@To Where [ID]=@ID", db.CreateParameter("@To", to, DbType.Int64), db.CreateParameter("@ID", id, DbType.Int64));
                        Arti_Pic.UpdatePic_Move(from, fun.IsZero(old.ClassID), id, to);
                    }
                    else
                    {
                        // Different kind of target: the record is copied into the other table and
                        // the source is deleted outright. If the copy fails, the item is skipped
                        // and the source stays.
                        newID = CopyRow(db, ModelID, Type, id, to, ToType, false, "");
                        if (newID.Length == 0) continue;
                        string s = "";
                        DelRows(ModelID, id, Type, "", "", false, ref s);
                    }
                    js.Append(CreateScript(ModelID, ToType, to, newID));
                }
            }
            Log.Add(LogType.Move, from);
            // The class-level script for the target is added once after all items.
            return js.ToString() + CategorySpecial_AssociateCreate.CreateClass(to, ToType, ids) + ";";
        }

        /// <summary>
        /// 把信息复制（推送）到其他栏目或专题，返回生成脚本
        /// </summary>
        public string ArtiPush(string Type, string ClassID, string ModelID, string IDs, string ToIDs, string ToType, string UserID, string UserRoles)
        {
            // A plain copy that keeps the source author.
            return Push(Type, ClassID, ModelID, IDs, ToIDs, ToType, false, "");
        }

        /// <summary>
        /// 在其他栏目或专题中建立指向原信息的链接，录入人为当前管理员，返回生成脚本
        /// </summary>
        public string ArtiPushLink(string Type, string ModelID, string IDs, string ToIDs, string ToType, string UserID, string UserName, string UserRoles)
        {
            // No ClassID is passed, so a non-numeric ModelID is resolved by GetModelID without a
            // class.
            return Push(Type, "", ModelID, IDs, ToIDs, ToType, true, UserName);
        }

        /// <summary>
        /// Copies every ID into every permitted target and adds a class script per target. It logs
        /// only when at least one target was permitted.
        /// </summary>
        string Push(string Type, string ClassID, string ModelID, string IDs, string ToIDs, string ToType, bool Link, string AddUser)
        {
            if (!fun.pnumeric(ModelID)) ModelID = GetModelID(Type, ClassID, "");
            StringBuilder js = new StringBuilder();
            List<string> targets = Targets(ModelID, ToIDs, ToType);
            using (Database db = new Database())
            {
                foreach (string to in targets)
                {
                    foreach (string id in Ids(IDs).Split(','))
                    {
                        if (id.Length == 0) continue;
                        string newID = CopyRow(db, ModelID, Type, id, to, ToType, Link, AddUser);
                        if (newID.Length > 0) js.Append(CreateScript(ModelID, ToType, to, newID));
                    }
                    js.Append(CategorySpecial_AssociateCreate.CreateClass(to, ToType, ""));
                }
            }
            if (targets.Count > 0) Log.Add(LogType.Add, TableName(ModelID, ToType));
            return js.ToString();
        }
        #endregion
    }
}
