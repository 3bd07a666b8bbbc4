using Base.Fun;
using Web.UI;
using Web.UI.Admin.Content;
using Web.Language;
using VelbeVio.Window;

namespace VelbeVio.Admin.Sys.UniversalFrom.FormControl
{
    public partial class Export : VelbeVio.Admin.Arti.Export
    {
       
    }
}
