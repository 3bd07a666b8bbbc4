/*
 * Forwards to the paging label overload with null for the trailing argument, so the label is
 * resolved without page data.
 */
namespace CmsHtml
{
    public partial class Html
    {
        //分页标签逐页解析(不带分页数据)
        private void VelbeVioLabel(ref string Content, int RunDepth, int Page, int PageI, string TemID)
        {
            VelbeVioLabel(ref Content, RunDepth, Page, PageI, TemID, null);
        }
    }
}
