/*
 * Maps log operation names to numeric codes: twelve primary values from 0 to 11, plus aliases that
 * share a primary's number, so LogType.Edit, Update and 修改 all cast to 2. 登录, 审核, 还原, 回收站 and 布局
 * have no aliases.
 */
namespace Base.Log
{
    /// <summary>
    /// 日志操作类型(值即Manager_Log.OID):0=登录，1=添加，2=修改，3＝删除，4=其它，5=移动，6=合并，7=审核,8=还原，9=回收站，10=属性，11=布局样式
    /// 其余名称为调用处使用的同义名。
    /// </summary>
    public enum LogType
    {
        登录 = 0,
        添加 = 1,
        修改 = 2,
        删除 = 3,
        其他 = 4,
        移动 = 5,
        合并 = 6,
        审核 = 7,
        还原 = 8,
        回收站 = 9,
        属性 = 10,
        布局 = 11,

        /// <summary>
        /// Because aliases share values, ToString or Enum.GetName on such a value may return any of
        /// its names; only the number identifies the type reliably.
        /// </summary>
        Add = 添加,
        Insert = 添加,
        CmsSortAdd = 添加,
        增加 = 添加,
        添加操作 = 添加,
        添加数据 = 添加,
        添加记录 = 添加,

        Modi = 修改,
        Modify = 修改,
        Edit = 修改,
        Update = 修改,
        Save = 修改,
        Manage = 修改,
        CmsSortModi = 修改,
        修改操作 = 修改,
        修改数据 = 修改,
        修改的状态 = 修改,

        Del = 删除,
        Delete = 删除,
        Drop = 删除,
        CmsSortDel = 删除,
        删除操作 = 删除,
        删除数据 = 删除,
        删除记录 = 删除,
        表dell = 删除,

        Operate = 其他,
        System = 其他,
        Form = 其他,

        Move = 移动,
        MoveOut = 移动,
        Merge = 合并,
        MoveCombin = 合并,

        Attribute = 属性,
        Prop = 属性,
        Set = 属性,
        设置 = 属性,
        Visible = 属性,
        开启或关闭 = 属性
    }
}
