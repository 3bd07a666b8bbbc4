/*
 * Saves a new ArtiFun Info record when action is save and returns a script that reloads the
 * Classflex1 grid. A title is required, and Type and ClassID are kept only when ClassID is
 * numeric, otherwise both become 0. On success it sets the VelbeVioArtiInfo session flag that
 * Lists_View checks before rebuilding its options.
 */
using System;
using System.Collections.Generic;
using VelbeVio.Window;
using Base.Fun;
using Web.UI;

namespace VelbeVio.Admin.ArtiInfo
{
	public class Add : Permissions
	{
        protected string action = "";
		protected string FieldType = "";
		protected string Type = "";
		protected string ClassID = "";

		protected void Page_Load(object sender, EventArgs e)
		{
			action = Fetch.getpost("action");
			FieldType = Fetch.getpost("FieldType");
			Type = Fetch.getpost("Type");
			ClassID = Fetch.getpost("ClassID");
			// Any other action value falls through without ending the response.
			if (action.Equals("save"))
			{
				string View = Fetch.getpost("View");
				string Title = fun.NoSql(Fetch.post("Title"));
				string Url = fun.NoCon(Fetch.post("Url"));
				if (Title.Length > 0)
				{
					Web.Model.Admin.ArtiFun.Info model = new Web.Model.Admin.ArtiFun.Info();
					model.FieldType = FieldType;
					if (fun.pnumeric(ClassID))
					{
						model.Type = Type;
						model.ClassID = ClassID;
					}
					else
					{
						model.Type = "0";
						model.ClassID = "0";
					}
					model.Title = Title;
					model.Url = Url;

					Web.UI.Admin.ArtiFun.Info infoadd = new Web.UI.Admin.ArtiFun.Info();
					// View must parse as an integer for the InfoViewSelect cast; int.Parse throws
					// otherwise.
					if (infoadd.Add((Web.Model.Admin.ArtiFun.InfoView.InfoViewSelect)int.Parse(View), model))
					{
						Base.Fun.Session.AddSession("VelbeVioArtiInfo", "1");
						WindowsReturn.WindowsReturnAlert(true, Web.Language.Language.getKeyValue("添加成功！"));
						Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("Classflex1", true));

						Response.End();
					}
					else
					{
						WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：添加失败（或存在相同项）。"));
						Response.End();
					}
				}
				else
				{
					WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：标题必须填写。"), "Title");
					Response.End();
				}
			}
		}
	}
}
