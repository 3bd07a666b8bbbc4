/*
 * Returns the info option markup from Info.ViewOption only when a preceding add or delete set the
 * VelbeVioArtiInfo session flag; otherwise it writes no.
 */
using System;
using VelbeVio.Window;
using Base.Fun;
using Web.UI;

namespace VelbeVio.Admin.ArtiInfo
{
	public class Lists_View : Permissions
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			string FieldType = Fetch.getpost("FieldType");
			string Type = Fetch.getpost("Type");
			string ClassID = Fetch.getpost("ClassID");
			string idName = Fetch.getpost("idName");
			string ObjName = Fetch.getpost("ObjName");
			string View = fun.IsZero(Fetch.getpost("View"));
			if (FieldType.Length > 0)
			{
				if (Base.Fun.Session.GetSession("VelbeVioArtiInfo").Equals("1"))
				{
					Response.Write(Web.UI.Admin.ArtiFun.Info.ViewOption(ObjName, FieldType, Type, ClassID, "", (Web.Model.Admin.ArtiFun.InfoView.InfoViewSelect)int.Parse(View), idName));
				}
				else
				{
					Response.Write("no");
				}
				// Clearing the flag makes each add or delete refresh the options once; a second
				// request writes no.
				Base.Fun.Session.ClearSession("VelbeVioArtiInfo");
			}
			else
			{
				Response.Write("no");
			}
			Response.End();
		}
	}
}
