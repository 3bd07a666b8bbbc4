/*
 * Returns one level of the category tree as list markup for a numeric parentid. With select=all,
 * ViewLiAll builds it; any other select value uses ViewLi. The posted filters go to either method
 * in the same order. A non-numeric parentid writes nothing and does not end the response, so the
 * page renders normally.
 */
using System.Web.UI;
using Base.Fun;
using Web.UI.Admin.Content;
using Web.UI.Admin.Manager;

namespace VelbeVio.Admin.Special
{
    public partial class Lists_View : Web.UI.Permissions
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            //获取参数
            string parentid = Fetch.getpost("parentid");
            string action = Fetch.getpost("action");
            string Name = Fetch.getpost("Name");
            string Specialid = Fetch.getpost("Specialid");
            string Type = Fetch.getpost("Type");
            string ModelId = Fetch.getpost("ModelId");
            string select = Fetch.getpost("select");
            string PassType = fun.IsZero(Fetch.getpost("PassType"));
            if (fun.pnumeric(parentid))
            {
                Web.UI.Admin.Special cl = new Web.UI.Admin.Special();
                // The match is exact and case-sensitive; any other value, including empty, takes
                // the ViewLi branch.
                if (select.Equals("all"))
                {
                    Response.Write(cl.ViewLiAll(Type, Specialid, parentid, ModelId, action, Name, PassType));
                }
                else
                {
                    Response.Write(cl.ViewLi(Type, Specialid, parentid, ModelId, action, Name, PassType));
                }
                Response.End();
            }
        }
    }
}
