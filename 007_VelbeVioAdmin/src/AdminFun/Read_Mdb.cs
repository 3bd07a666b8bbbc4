/*
 * For a self-referred, posted request from a logged-in user, writes the database option markup
 * that Mdb.ReadDataBaseOption builds from the posted SqlLink and MdbName; any exception while
 * reading leaves the body empty.
 */
using System;
using System.Web;
using Base.Fun;
using Web.Model.Admin.System;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.AdminFun
{
	public class Read_Mdb : System.Web.UI.Page
	{
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (!fun.IsSelfRefer() || !fun.ispost())
			{
				Response.End();
				return;
			}
			if (Users.CheckLogin())
			{
				string fileurl = Fetch.getpost("SqlLink");
				string Name = Fetch.getpost("MdbName");
				if (fileurl.Length > 0)
				{
					try
					{
						Response.Write(Mdb.ReadDataBaseOption(fileurl, Name));
					}
					catch (Exception)
					{
					}
				}
			}
			Response.End();
		}
	}
}
