/*
 * Deletes one ArtiFun Info record by the posted numeric id in the view given by View, answering
 * with an alert and, on success, a Classflex1 grid reload script. Like Add, it sets the
 * VelbeVioArtiInfo session flag after a successful delete.
 */
using System;
using System.Collections.Generic;
using VelbeVio.Window;
using Base.Fun;
using Web.UI;
using Web.UI.Admin.ArtiFun;

namespace VelbeVio.Admin.ArtiInfo
{
	public class Del : Permissions
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			string id = Fetch.post("id");
			string FieldType = Fetch.getpost("FieldType");
			string Type = Fetch.getpost("Type");
			string ClassID = Fetch.getpost("ClassID");
			string ObjName = Fetch.getpost("ObjName");
			string View = Fetch.getpost("View");
			// A missing or non-numeric id is rejected before View is parsed.
			if (fun.pnumeric(id))
			{
				Web.UI.Admin.ArtiFun.Info infodel = new Web.UI.Admin.ArtiFun.Info();
				if (infodel.Del(id, (Web.Model.Admin.ArtiFun.InfoView.InfoViewSelect)int.Parse(View)))
				{
					Base.Fun.Session.AddSession("VelbeVioArtiInfo", "1");
					WindowsReturn.WindowsReturnAlert(true, Web.Language.Language.getKeyValue("删除成功！"));
					Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("Classflex1", true));
					Response.End();
				}
				else
				{
					WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("删除失败！"));
					Response.End();
				}
			}
			else
			{
				WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：参数传递错误。"));
				Response.End();
			}
		}
	}
}
