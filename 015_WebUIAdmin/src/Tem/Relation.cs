/*
 * Maintains links between registered tables. The static helpers resolve table and field names to
 * ids before removing or adding a link. The instance methods form a three-step save. Add1 marks
 * the source table as in progress, AddValue updates the marked row or inserts a new one, and Add2
 * clears the mark and both tables' relation caches, so they are meant to be called in that order.
 * CreateRelationFile writes a table's relation rows to a schema file and a data file, then clears
 * that table's cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Web.Model.Admin.Tem;
using Web.BLL.Admin.Tem;
using Web.BLL;
using Base.Fun;
using System.Data;
using System.Web;
using Base.Log;
using Base.IO;

namespace Web.UI.Admin.Tem
{
    public class Relation
    {
        #region // 属性
        /// <summary>
        /// The instance methods share this data-layer object.
        /// </summary>
        Web.BLL.Admin.Tem.Relation ReBLL = new Web.BLL.Admin.Tem.Relation();
        #endregion

        #region // 方法
        /// <summary>
        /// 删除系统表映射
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="FieldName"></param>
        /// <returns></returns>
        public static bool VelbevioAutoDel( string TableName, string FieldName )
        {
            // This returns true once a link has been deleted.
            bool result = false;
            // False is returned and nothing is deleted unless both the table id and the field id
            // resolve to values passing fun.pnumeric.
            string MdbId = Mdb.GetMdbID( TableName );
            if( fun.pnumeric( MdbId ) )
            {
                string wordId = Word.GetID( MdbId, FieldName );
                if( fun.pnumeric( wordId ) )
                {
                    Web.BLL.Admin.Tem.Relation reBLL = new Web.BLL.Admin.Tem.Relation();
                    reBLL.Delete_MdbID_FieldID( MdbId, wordId );
                    result = true;
                }
            }
            return result;
        }        
        /// <summary>
        /// 添加系统表映射
        /// </summary>
        /// <param name="TableName_1"></param>
        /// <param name="TableName_2"></param>
        /// <param name="FieldName_1"></param>
        /// <param name="FieldName_2"></param>
        /// <returns></returns>
        public static bool SysAutoAdd( string TableName_1, string TableName_2, string FieldName_1, string FieldName_2 )
        {
            bool result = false;
            string MdbID_1 = Mdb.GetMdbID( TableName_1 );
            string MdbID_2 = Mdb.GetMdbID( TableName_2 );
            // Both tables and both fields must resolve, otherwise nothing is added and false is
            // returned.
            if( fun.pnumeric( MdbID_1 ) && fun.pnumeric( MdbID_2 ) )
            {
                string Word_1 = Word.GetID( MdbID_1, FieldName_1 );
                string Word_2 = Word.GetID( MdbID_2, FieldName_2 );
                if( fun.pnumeric( Word_1 ) && fun.pnumeric( Word_2 ) )
                {
                    Web.Model.Admin.Tem.Relation ReModel = new Web.Model.Admin.Tem.Relation();
                    ReModel.Mdbid = MdbID_1;
                    ReModel.Relationid = MdbID_2;
                    ReModel.MdbWordid = Word_1;
                    ReModel.RelationWordid = Word_2;
                    // New links added here always use IsJoin "1", which View shows as Inner.
                    ReModel.IsJoin = "1";
                    Web.BLL.Admin.Tem.Relation ReBLL = new Web.BLL.Admin.Tem.Relation();
                    // Exit is checked first so repeated calls do not add a duplicate; true is
                    // returned whether or not a row was inserted.
                    if( ReBLL.Exit( ReModel ) == 0 )
                        ReBLL.Insert( ReModel );
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// 第一步
        /// </summary>
        /// <param name="ReModel"></param>
        /// <returns></returns>
        public bool Add1( Web.Model.Admin.Tem.Relation ReModel )
        {
            ReBLL.SetIsBeing( ReModel.Mdbid, "1" );//修改正在传送的状态
            return true;
        }
        /// <summary>
        /// 第二步
        /// </summary>
        /// <param name="ReModel"></param>
        /// <returns></returns>
        public bool AddValue( Web.Model.Admin.Tem.Relation ReModel )
        {
            bool result = true;
            // ReadIsBeingTrueValue supplies the id of the row marked in progress for this table,
            // if there is one. A numeric id updates that row; otherwise a new row is inserted.
            ReModel.Id = ReBLL.ReadIsBeingTrueValue( ReModel.Mdbid );//添加时的值
            if( fun.pnumeric( ReModel.Id ) )
            {
                if( ReBLL.Update( ReModel ) == 0 )
                {
                    result = false;
                }
                else
                {
                    Log.Add( LogType.Modify, TablePrefix.GetTableName( "Tem_Mdb_Relation" ) );
                }
            }
            else
            {
                ReModel = ReBLL.Insert( ReModel );
                if( !fun.pnumeric( ReModel.Id ) )
                {
                    result = false;
                }
                else
                {
                    Log.Add( LogType.Add, TablePrefix.GetTableName( "Tem_Mdb_Relation" ) );
                }
            }
            return result;
        }
        /// <summary>
        /// 第三步
        /// </summary>
        /// <param name="ReModel"></param>
        /// <returns></returns>
        public bool Add2( Web.Model.Admin.Tem.Relation ReModel )
        {
            // Both tables' relation caches are cleared, since a link affects the files of both
            // sides.
            ReBLL.DeleteIsBeingTrue( ReModel.Mdbid );//添加完毕删除正在传送的值
            Base.Cache.Cache cache = new Base.Cache.Cache();
            cache.clear( "Relation_" + ReModel.Mdbid );
            cache.clear( "Relation_" + ReModel.Relationid );
            cache.Dispose();
            return true;
        }
        /// <summary>
        /// 查看
        /// </summary>
        /// <param name="mdbid"></param>
        /// <returns></returns>
        public string View( string mdbid )
        {
            StringBuilder sb = new StringBuilder();
            List<Web.Model.Admin.Tem.Relation> list = ReBLL.ReadList( mdbid );
            if( list.Count > 0 )
            {
                Mdb MdbBLL = new Mdb();
                Word wordBLL = new Word();
                foreach( Web.Model.Admin.Tem.Relation m in list )
                {
                    // Links whose related table no longer exists are skipped.
                    Web.Model.Admin.Tem.Mdb mModel = MdbBLL.View( m.Relationid );
                    // The delete button removes the row only from the page. IsJoin "1" is shown as
                    // Inner and any other value as Left.
                    if( mModel != null ) sb.Append( "<div style=\"border-bottom:1px solid #c0c0c0;text-align:left;overflow:hidden;margin-bottom:5px;\"><div style=\"float:left;\"><input type=\"button\" value=\"删除\" onclick=\"$(this).parent().parent().remove();\" icon=\"icon-delete\"></div><div style=\"float:left;padding:8px;\">&nbsp;字段：" + wordBLL.ViewTitle( m.MdbWordid ) + "<input type=\"hidden\" value=\"" + m.MdbWordid + "\" Name=\"WordId\">&nbsp;&nbsp;关联库：" + mModel.Title + "<input type=\"hidden\" value=\"" + m.Relationid + "\" Name=\"MdbID\">&nbsp;&nbsp;关联字段：" + wordBLL.ViewTitle( m.RelationWordid ) + "<input type=\"hidden\" value=\"" + m.RelationWordid + "\" Name=\"RelationWordId\">&nbsp;&nbsp;关联方式：" + ( m.IsJoin.Equals( "1" ) ? "Inner" : "Left" ) + "<input type=\"hidden\" value=\"" + m.IsJoin + "\" Name=\"RelationIsJoin\"></div></div>" );
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// 创建关联表XML文件
        /// </summary>
        /// <param name="path"></param>
        /// <param name="MdbId"></param>
        public void CreateRelationFile( string path, string MdbId )
        {
            DataTable dt = ReBLL.ReadListAll_DataTable( MdbId );
            // DataTable.WriteXml and WriteXmlSchema need a table name, and this fixed name keeps
            // the XML element names the same for every table.
            dt.TableName = "Tem_Mdb_Relation";
            // The schema is written beside the data so a reader can load the column types before
            // the rows.
            dt.WriteXmlSchema( Base.IO.Dir.Combine(path, "Template/System/DataBase/Relation_" + MdbId + "_Schema.yq" ) );
            dt.WriteXml( Base.IO.Dir.Combine( path, "Template/System/DataBase/Relation_" + MdbId + ".yq" ) );
            dt.Dispose();
            File.createfile( "/Template/System/DataBase/Relation_" + MdbId + "_Schema.yq" );
            File.createfile( "/Template/System/DataBase/Relation_" + MdbId + ".yq" );
            Base.Cache.Cache cache = new Base.Cache.Cache();
            // The cache is cleared after both files are written, so the next read uses the new
            // content.
            cache.clear( "Relation_" + MdbId );
            cache.Dispose();
        }
        /// <summary>
        /// 读取关联表列表
        /// </summary>
        /// <param name="MdbId"></param>
        public List<Web.Model.Admin.Tem.Relation> CreateRelationFile( string MdbId )
        {
            // Only reads the relation rows for MdbId; no file is written.
            return ReBLL.ReadListAll( MdbId );
        }
        #endregion
    }
}
