/*
 * Reads the list page's request parameters into protected fields and stops with a parameter error
 * alert when FieldType is missing.
 */
using System;
using VelbeVio.Window;
using Base.Fun;
using Web.UI;

namespace VelbeVio.Admin.ArtiInfo
{
	public class Lists : Permissions
	{
		protected string Type = "";
		protected string ClassID = "";
		protected string FieldType = "";
		protected string ClassName = "";
		protected string action = "";
		protected string ObjName = "";
		protected string View = "";
		protected string idName = "";
		/// <summary>
		/// page starts at 1 and is not changed by Page_Load.
		/// </summary>
		protected string page = "1";
		protected void Page_Load(object sender, EventArgs e)
		{
			action = Fetch.getpost("action");
			FieldType = Fetch.getpost("FieldType");
			Type = Fetch.getpost("Type");
			ClassID = Fetch.getpost("ClassID");
			idName = Fetch.getpost("idName");
			ClassName = Fetch.getpost("ClassName");
			ObjName = Fetch.getpost("ObjName");
			// View goes through fun.IsZero before it is stored, unlike the other values, which are
			// kept as posted.
			View = fun.IsZero(Fetch.getpost("View"));
			if (FieldType.Length == 0)
			{
				WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：参数传递错误。"));
				Response.End();
			}
		}
	}
}
