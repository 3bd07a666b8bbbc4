/*
 * Wraps the style-scheme data layer for the admin pages. Each scheme record is mirrored by up to
 * three text files, CssName_{id}, Css_{id} and StyleModule_{id}. They are written after an insert
 * or update succeeds and removed through DelFile when schemes are deleted one at a time, by style
 * module or by list. Add and Modiy return false when the data layer reports no row. Del instead
 * returns a small bracketed string whose first element is '1' on success and '0' on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Web.Model.Admin.Tem;
using Web.BLL.Admin.Tem;
using Web.BLL;
using Base.Fun;
using System.Web;
using Base.IO;
using Base.Log;
using Web.Language;

namespace Web.UI.Admin.Tem
{
    /// <summary>
    /// Admin-side wrapper over the style-scheme business layer. Every write also keeps the
    /// per-scheme .yq files under /Template/Velbevio_Spread/ in step with the database and logs the
    /// change.
    /// </summary>
    public class ListSpread
    {
        #region // 属性
        /// <summary>
        /// The instance methods share this data-layer object; the static CssModiTime creates its
        /// own.
        /// </summary>
        Web.BLL.Admin.Tem.ListSpread LSBLL = new Web.BLL.Admin.Tem.ListSpread();
        #endregion

        #region // 方法
        /// <summary>
        /// 添加验证
        /// </summary>
        /// <param name="LSModel"></param>
        /// <returns></returns>
        public bool AddTrue( Web.Model.Admin.Tem.ListSpread LSModel )
        {
            bool result = true;
            // An Id that passes fun.pnumeric is checked with ExistID as an existing record,
            // otherwise Exist checks the new one. The result is true when the returned count is
            // positive.
            if( fun.pnumeric( LSModel.Id ) )
            {
                result = LSBLL.ExistID( LSModel ) > 0;
            }
            else
            {
                result = LSBLL.Exist( LSModel ) > 0;
            }
            return result;
        }        
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="LSModel"></param>
        /// <returns></returns>
        public bool Add( ref Web.Model.Admin.Tem.ListSpread LSModel )
        {
            bool result = true;
            // Insert's return replaces the caller's model through ref, so the caller sees the
            // assigned Id. Files are written only once that Id is numeric, because the Id is part
            // of every file name.
            LSModel = LSBLL.Insert( LSModel );
            if( fun.pnumeric( LSModel.Id ) )
            {
                // The CssName and Css files are written only when their text is non-empty, while
                // the StyleModule file is written every time.
                if (LSModel.CssName.Length > 0)
                {
                    File.createfile(LSModel.CssName, "/Template/Velbevio_Spread/CssName_" + LSModel.Id + ".yq");
                }
                if (LSModel.Css.Length > 0)
                {
                    File.createfile(LSModel.Css, "/Template/Velbevio_Spread/Css_" + LSModel.Id + ".yq");
                }
                File.createfile( LSModel.StyleModuleId, "/Template/Velbevio_Spread/StyleModule_" + LSModel.Id + ".yq" );
                Log.Add( LogType.Add, TablePrefix.GetTableName( "Tem_Tem_ListSpread" ), "ID=" + LSModel.Id );
            }
            else
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Compares the stored Css with the supplied text and sets the modification time only when
        /// they differ. It therefore detects a change only if called while the record still holds
        /// the old Css, that is, before Modiy saves the new value. A missing record is ignored.
        /// </summary>
        public static void CssModiTime(string SpID,string Css)
        {
            Web.BLL.Admin.Tem.ListSpread LSBLL = new Web.BLL.Admin.Tem.ListSpread();
            Web.Model.Admin.Tem.ListSpread LSModel = LSBLL.Read(SpID);
            if (LSModel != null)
            {
                if (!LSModel.Css.Equals(Css))
                {
                    LSBLL.SetCssModiTime(SpID);
                }
            }
        }
        /// <summary>     
        ///修改
        /// </summary>
        /// <param name="LSModel"></param>
        /// <returns></returns>
        public bool Modiy( Web.Model.Admin.Tem.ListSpread LSModel )
        {
            bool result = true;
            // When Update reports 0 rows, no file is touched and nothing is logged.
            if( LSBLL.Update( LSModel ) == 0 )
            {
                result = false;
            }
            else
            {
                // An empty CssName deletes its file, so clearing the field does not leave the old
                // file behind; Css below follows the same rule.
                if (LSModel.CssName.Length > 0)
                {
                    File.createfile(LSModel.CssName, "/Template/Velbevio_Spread/CssName_" + LSModel.Id + ".yq");
                }
                else
                {
                    File.DelFile("/Template/Velbevio_Spread/CssName_" + LSModel.Id + ".yq");
                }
                if (LSModel.Css.Length > 0)
                {
                    File.createfile(LSModel.Css, "/Template/Velbevio_Spread/Css_" + LSModel.Id + ".yq");
                }
                else
                {
                    File.DelFile("/Template/Velbevio_Spread/Css_" + LSModel.Id + ".yq");
                }
                File.createfile( LSModel.StyleModuleId, "/Template/Velbevio_Spread/StyleModule_" + LSModel.Id + ".yq" );
                Log.Add( LogType.Modify, TablePrefix.GetTableName( "Tem_Tem_ListSpread" ), "ID=" + LSModel.Id );
            }
            return result;
        }
        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="id"></param>
        private void DelFile( string id )
        {
            // Removes all three files for one scheme id; Del, DelStyleModule and ListDel all rely
            // on it.
            File.DelFile("/Template/Velbevio_Spread/CssName_" + id + ".yq");
            File.DelFile("/Template/Velbevio_Spread/Css_" + id + ".yq");
            File.DelFile( "/Template/Velbevio_Spread/StyleModule_" + id + ".yq" );
        }
        /// <summary>
        /// 执行删除操作整体处理
        /// </summary>
        /// <param name="action"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public string Del( string action, string id )
        {
            // The result defaults to the success message; for action "del" it stays so unless
            // Delete fails.
            string result = "['1','" + Web.Language.Language.getKeyValue( "删除成功！" ) + "']";
            if( !action.Equals( "del" ) )
            {
                Web.Model.Admin.Tem.ListSpread LSModel = View( id );
                if( LSModel != null )
                {
                    // For other actions the relationship check runs first. A non-empty return is
                    // passed back unchanged and blocks deletion, while an empty string lets the
                    // delete below run.
                    result = Relationship.DelListSpreadView(id, LSModel.ListId);
                }
            }
            if( action.Equals( "del" ) || result.Length == 0 )
            {
                // On success the style-module links are cleared first, then the scheme files, then
                // the log entry is written.
                if( LSBLL.Delete( id ) == 0 )
                {
                    result = "['0','" + Web.Language.Language.getKeyValue( "删除失败！" ) + "']";
                }
                else
                {
                    Relationship.DelStyleModule( id );
                    DelFile( id );
                    Log.Add( LogType.Delete, TablePrefix.GetTableName( "Tem_Tem_ListSpread" ) );
                }
            }
            return result;
        }
        /// <summary>
        /// 删除样式方案
        /// </summary>
        /// <param name="stylemoduleid"></param>
        public void DelStyleModule( string stylemoduleid )
        {
            // Ids are read before DeleteOnStyleModel runs, because afterwards the rows that name
            // the files are gone.
            List<Web.Model.Admin.Tem.ListSpread> LSList = LSBLL.ReadStyleModelList( stylemoduleid );
            foreach( Web.Model.Admin.Tem.ListSpread LSModel in LSList )
            {
                DelFile( LSModel.Id );
            }
            LSBLL.DeleteOnStyleModel( stylemoduleid );
        }
        /// <summary>
        /// 与列表相关的配置文件删除
        /// </summary>
        /// <param name="listid"></param>
        public bool ListDel( string listid )
        {
            bool result = true;
            // As in DelStyleModule, the rows are read first so their files can be found before
            // DeleteOnList removes them.
            List<Web.Model.Admin.Tem.ListSpread> LSList = LSBLL.ReadListIDList( listid );
            foreach (Web.Model.Admin.Tem.ListSpread LSModel in LSList)
            {
                DelFile(LSModel.Id);
            }
            // The result reflects only the database delete; the files above are removed even when
            // it reports 0 rows.
            if ( LSBLL.DeleteOnList( listid ) == 0 )
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// 查看
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Web.Model.Admin.Tem.ListSpread View( string id )
        {
            return LSBLL.Read( id );
        }
        /// <summary>
        /// 查看样式方案下拉
        /// </summary>
        /// <param name="ListID"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        public string ViewOption( string ListID, string ID )
        {
            StringBuilder sb = new StringBuilder();
            List<Web.Model.Admin.Tem.ListSpreadOnStyleModel> list = LSBLL.ReadList_StyleModelMessList( ListID );
            foreach( Web.Model.Admin.Tem.ListSpreadOnStyleModel m in list )
            {
                // The option text is "[Title]CssName"; for example, Title "News" and CssName
                // "Blue" give "[News]Blue". The entry whose Id equals ID is marked selected.
                sb.Append( "<option value=\"" + m.Id + "\" " + ( ID.Equals( m.Id ) ? "selected" : "" ) + ">[" + m.Title + "]" + m.CssName + "</option>" );
            }
            return sb.ToString();
        }
        /// <summary>
        /// 查看当前列表应用的样式方案
        /// </summary>
        /// <param name="listid"></param>
        /// <returns></returns>
        public string ViewList( string listid )
        {
            // The page size comes from the site settings; the listid and the id-column expression
            // are handed to the data layer as they are.
            return LSBLL.View( Web.UI.Admin.System.SiteInfo.GetPageSize(), listid,Relationship.UseNum("a.id","1") );
        }
        #endregion
    }
}
