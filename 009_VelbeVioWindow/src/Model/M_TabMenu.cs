using VelbeVio.Window.Model;


namespace VelbeVio.Window.Model
{
    /// <summary>
    /// 选项卡
    /// </summary>
    public class M_TabMenu
    {
    }
}
