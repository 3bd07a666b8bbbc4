using System;
using System.Data;
using Base.Error;
using Base.Conn;
using Base.DataBase;
using Base.Fun;

namespace Web.DAL
{
	/// <summary>
	/// 模块数据表操作类
	/// </summary>
	public class ModelTable
	{
		/// <summary>
		/// 修改字段的值
		/// </summary>
		/// <param name="tableName">数据表名</param>
		/// <param name="FieldName">字段名</param>
		/// <param name="FieldValue">字段新值</param>
		/// <param name="FieldIDName">ID字段名</param>
		/// <param name="ID">ID值</param>
		public void Update(string tableName,string FieldName,string FieldValue,string FieldIDName,string ID)
		{
			Database da=new Database();
			// Only the new value is bound as a parameter; the table, field and ID text go into the
			// SQL as written, so ID must already be a valid SQL literal.
			da.ExeSql("Update ["+tableName+"] set "+FieldName+"=@FieldValue Where ["+FieldIDName+"]="+ID+"",da.CreateParameter("@FieldValue",FieldValue,DbType.String));
			da.Dispose();
		}
		
		/// <summary>
		/// 删除拓展字段
		/// </summary>
		/// <param name="TableName">表名</param>
		/// <param name="FieldName">字段名</param>
		/// <param name="FieldValue">字段值</param>
		public void DelOpenModelField(string TableName,string FieldName,string FieldValue)
		{
			Database da=new Database();
			try
			{
			// The main table row is deleted first and the row in the matching "_Special" table
			// second. If the first delete throws, the second never runs.
			da.ExeSql("Delete From ["+TableName+"] Where ["+FieldName+"]="+FieldValue+"");
			da.ExeSql("Delete From ["+TableName+"_Special] Where ["+FieldName+"]="+FieldValue+"");
			}
			catch(Exception er)
			{Base.Error.Error.WriteError(er);}
			finally
			{
			da.Dispose();
			}
		}
			
		/// <summary>
		/// 读出数据库中字段的值
		/// </summary>
		/// <param name="TableName">表名</param>
		/// <param name="FieldName">型段名</param>
		/// <param name="WhereFieldName">条件字段名</param>
		/// <param name="WhereFieldValue">条件字段值</param>
		/// <returns>读出的值</returns>
		public string ReadModelMdbFieldValue(string TableName,string FieldName,string WhereFieldName,string WhereFieldValue)
		{
		Database ba=new Database();
		string sss="";
		// Top 1 returns only the first matching row when several match.
		string ZeList=ba.GetValue(Difference.SelectTop(sss,"Select Top 1 ["+FieldName+"] From ["+TableName+"] Where ["+WhereFieldName+"]="+WhereFieldValue+"")).ToString();
		ba.Dispose();
		return ZeList;	
		}
		
		/// <summary>
		/// 读取专题或者专栏的内容列表
		/// </summary>
		/// <param name="TableName">表名</param>
		/// <param name="ViewField">显示字段</param>
		/// <param name="WhereFieldName">条件字段</param>
		/// <param name="WhereFieldValue">条件字段值</param>
		/// <returns>AddtoDataTable表</returns>
		public DataTable ReadModelMdbClassDataTable(string TableName,string ViewField,string WhereFieldName,string WhereFieldValue)
		{
		Database ba=new Database();
		DataTable dt=ba.GetData("Select "+ViewField+" From ["+TableName+"] Where ["+WhereFieldName+"]="+WhereFieldValue+"");
		ba.Dispose();
		return dt;
		}
		
		/// <summary>
		/// 取得有条件下的表中有多少记录
		/// </summary>
		/// <param name="IDName">id字段名</param>
		/// <param name="TableName">表名</param>
		/// <param name="Where">条件</param>
		/// <returns>符合条件的记录数</returns>
		public int Read_FieldWhereCount(string IDName,string TableName,string Where)
		{
		Database ba=new Database();
		// The Where text is inserted raw and must not be empty. int.Parse throws unless the result
		// is an integer.
		int dcount=int.Parse(Base.Fun.fun.IsZero(ba.GetValue("Select Count(["+IDName+"]) From ["+TableName+"] Where "+Where+"").ToString()));
		ba.Dispose();
		return dcount;
		}

		
		/// <summary>
		/// 修改附加网域
		/// </summary>
		/// <param name="MdbName">表名</param>
		/// <param name="ClassIDName">栏目ID字段名</param>
		/// <param name="ClassId">栏目ID值</param>
		/// <param name="Url">URL字段名</param>
		/// <param name="NewWebDomain">新网域</param>
		/// <param name="OldWebDomain">老网域</param>
		public void Update_Url(string MdbName,string ClassIDName,string ClassId,string Url,string NewWebDomain,string OldWebDomain)
		{
		Database ba=new Database();
		// Only non-empty URLs that start with the old domain change. Example: "A/x.htm" with old
		// "A" and new "B" becomes "B/x.htm". replace removes every occurrence of the old domain,
		// not just the leading one.
		ba.ExeSql("Update ["+MdbName+"] set ["+Url+"]="+Difference.SplitJointString("","'"+EscapeSql(NewWebDomain)+"'","replace(["+Url+"],'"+EscapeSql(OldWebDomain)+"','')")+" Where ["+ClassIDName+"]="+ClassId+" and ["+Url+"]<>'' and ["+Url+"] Like '"+EscapeSql(OldWebDomain)+"%'");
		ba.Dispose();		
		
		}
		/// <summary>
		/// 修改附加网域
		/// </summary>
		/// <param name="MdbName">表名</param>
		/// <param name="ClassIDName">栏目ID字段名</param>
		/// <param name="ClassId">栏目ID值</param>
		/// <param name="Url">URL字段名</param>
		/// <param name="NewWebDomain">新网域</param>
		public void Update_Url(string MdbName,string ClassIDName,string ClassId,string Url,string NewWebDomain)
		{
		Database ba=new Database();
		// There is no old-domain check, so running this twice prepends the new domain twice.
		ba.ExeSql("Update ["+MdbName+"] set ["+Url+"]="+Difference.SplitJointString("","'"+EscapeSql(NewWebDomain)+"'","["+Url+"]")+" Where ["+ClassIDName+"]="+ClassId+" and ["+Url+"]<>'' and  ["+Url+"]");
		ba.Dispose();		
		
		}
		/// <summary>
		/// 修改附加网域
		/// </summary>
		/// <param name="MdbName">表名</param>
		/// <param name="ClassIDName">栏目ID字段名</param>
		/// <param name="ClassId">栏目ID值</param>
		/// <param name="Url">URL字段名</param>
		/// <param name="OldWebDomain">老网域</param>
		public void Update_UrlReplace(string MdbName,string ClassIDName,string ClassId,string Url,string OldWebDomain)
		{
		Database ba=new Database();
		// This strips the old domain, leaving the remaining path.
		ba.ExeSql("Update ["+MdbName+"] set ["+Url+"]=replace(["+Url+"],'"+EscapeSql(OldWebDomain)+"','') Where ["+ClassIDName+"]="+ClassId+" and ["+Url+"]<>'' and  ["+Url+"] Like '"+EscapeSql(OldWebDomain)+"%'");
		ba.Dispose();		
		
		}
		
		/// <summary>
		/// 修改字段值
		/// </summary>
		/// <param name="MdbName">表名</param>
		/// <param name="FieldName">字段名</param>
		/// <param name="FieldValue">修改值</param>
		/// <param name="ID">ID值</param>
		public void Update_FieldValue(string MdbName,string FieldName,string FieldValue,string ID)
		{
		Database ba=new Database();	
		// FieldValue is inserted unquoted, so string values must carry their own quotes. The key
		// column is always [ID].
		ba.ExeSql("UPDATE ["+MdbName+"] SET ["+FieldName+"]="+FieldValue+" WHERE [ID]="+ID+"");
		ba.Dispose();	
		}

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		/// <param name="value">原字符串</param>
		/// <returns>转义后的字符串</returns>
		private static string EscapeSql(string value)
		{
		// Null becomes empty. Doubling single quotes keeps the value inside a quoted SQL literal.
		return (value??"").Replace("'","''");
		}
		
	}
}
