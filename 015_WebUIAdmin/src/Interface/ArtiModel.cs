namespace Web.Interface
{
    /// <summary>
    /// 内容模型的扩展程序：模型的 FileName 为 "程序集文件:类全名" 时，
    /// 信息的添加、修改、删除、属性等操作后由 Content.Model.RunFileName 调用
    /// </summary>
    public interface ArtiModel
    {
        void Operations(int CateType, string Action, string ClassId, string ModelID, string Ids, string WordType, string FieldID, string AddClassId, string AddSpecialid);
    }
}
