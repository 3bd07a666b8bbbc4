using System.Collections.Generic;

namespace VelbeVio.Window.List.Model
{
	/// <summary>
	/// One column of the grid: flexigrid display options plus the settings for the links that
	/// ColumnOperate generates.
	/// </summary>
	public class GridHeader
	{
		#region

		/// <summary>
		/// 显示文本
		/// </summary>
		private string display = "";

		/// <summary>
		/// 名称
		/// </summary>
		private string name = "";

		/// <summary>
		/// 当前列的宽度
		/// </summary>
		private int width;

		/// <summary>
		/// 当开启当前选项卡时 当前行最小显示宽度
		/// </summary>
		private int minwidth;

		/// <summary>
		/// 禁止调整当前列宽度
		/// </summary>
		private bool noSize;

		/// <summary>
		/// 当整个表格宽度改变时 是否进行动态改变
		/// </summary>
		private bool isAutoSize;

		/// <summary>
		/// 启用排序
		/// </summary>
		private bool sortable;

		/// <summary>
		/// 对齐方式
		/// </summary>
		private string align = "left";

		/// <summary>
		/// 字段
		/// </summary>
		private string field = "";

		/// <summary>
		/// 列显示状态按钮中，是否需要显示该按钮
		/// </summary>
		private bool hide;

		/// <summary>
		/// 禁止关闭该表格列
		/// </summary>
		private bool close = true;

		/// <summary>
		/// 列的显示状态
		/// </summary>
		private bool show = true;

		/// <summary>
		/// 扩展
		/// </summary>
		private string process = "";

		/// <summary>
		/// 当前列所涉及到的列表操作方式
		/// 1 列表
		/// 2 取反
		/// 3 修改
		/// 4 删除
		/// 5 排序ID
		/// 6 详情
		/// </summary>
		private string columnoperate = "";

		/// <summary>
		/// 当前列点击列表的跳转连接
		/// </summary>
		private string columnOperateListUrl = "";

		/// <summary>
		/// 当前列点击列表的跳转名称
		/// </summary>
		private string columnOperateListName = "列表";

		/// <summary>
		/// 当前列点击列表 弹出窗体宽度
		/// </summary>
		private string columnOperateListWinWidth = "";

		/// <summary>
		/// 当前列点击列表 弹出窗体高度
		/// </summary>
		private string columnOperateListWinHeight = "";

		/// <summary>
		/// 当前列点击列表的等待信息
		/// </summary>
		private string columnOperateListUrlMessage = " ";

		/// <summary>
		/// 当前列点击取反的跳转连接
		/// </summary>
		private string columnOperateUrl = "";

		/// <summary>
		/// 当前列点击取反的等待信息
		/// </summary>
		private string columnOperateMessage = " ";

		/// <summary>
		/// 当前列点击修改的跳转连接
		/// </summary>
		private string columnOperateModiUrl = "";

		/// <summary>
		/// 当前列点击修改保存的连接
		/// </summary>
		private string columnOperateModiSaveUrl = "";

		/// <summary>
		/// 当前列点击修改的等待信息
		/// </summary>
		private string columnOperateModiMessage = " ";

		/// <summary>
		/// 当前列点击修改所要获取的表单ID 若为""则为空
		/// </summary>
		private string columnOperateModiIDName = "";

		/// <summary>
		/// 当前列点击修改弹出窗体的宽度
		/// </summary>
		private string columnOperateModiWinWidth = "500";

		/// <summary>
		/// 当前列点击修改弹出窗体的高度
		/// </summary>
		private string columnOperateModiWinHeight = "400";

		/// <summary>
		/// 当前列点击删除的跳转连接
		/// </summary>
		private string columnOperateDelUrl = "";

		/// <summary>
		/// 当前列点击删除的等待信息
		/// </summary>
		private string columnOperateUrlMessage = " ";

		/// <summary>
		/// 当前列点击详情的跳转连接
		/// </summary>
		private string columnOperateViewUrl = "";

		/// <summary>
		/// 当前列点击详情的等待信息
		/// </summary>
		private string columnOperateViewMessage = " ";

		/// <summary>
		/// 当前列点击详情 弹出窗体宽度
		/// </summary>
		private string columnOperateViewWinWidth = "500";

		/// <summary>
		/// 当前列点击详情 弹出窗体高度
		/// </summary>
		private string columnOperateViewWinHeight = "400";

		#endregion

		#region

		/// <summary>
		/// 获取/设置 显示文本
		/// </summary>
		public string _Display
		{
			set { display = value; }
			get { return display; }
		}

		/// <summary>
		/// 获取/设置 名称
		/// </summary>
		public string _Name
		{
			set { name = value; }
			get { return name; }
		}

		/// <summary>
		/// 获取/设置 当前列的宽度
		/// </summary>
		public int _Width
		{
			set { width = value; }
			get { return width; }
		}

		/// <summary>
		/// 获取/设置 当开启当前选项卡时 当前行最小显示宽度
		/// </summary>
		public int MinWidth
		{
			set { minwidth = value; }
			get { return minwidth; }
		}

		/// <summary>
		/// 获取/设置 禁止调整当前列宽度
		/// </summary>
		public bool NoSize
		{
			set { noSize = value; }
			get { return noSize; }
		}

		/// <summary>
		/// 获取/设置 当整个表格宽度改变时 是否进行动态改变
		/// </summary>
		public bool IsAutoSize
		{
			set { isAutoSize = value; }
			get { return isAutoSize; }
		}

		/// <summary>
		/// 获取/设置 启用排序
		/// </summary>
		public bool Sortable
		{
			set { sortable = value; }
			get { return sortable; }
		}

		/// <summary>
		/// 获取/设置 对齐方式
		/// </summary>
		public string Align
		{
			set { align = value; }
			get { return align; }
		}

		/// <summary>
		/// 获取/设置 字段
		/// </summary>
		public string Field
		{
			set { field = value; }
			get { return field; }
		}

		/// <summary>
		/// 获取/设置 列显示状态按钮中，是否需要显示该按钮
		/// </summary>
		public bool Hide
		{
			set { hide = value; }
			get { return hide; }
		}

		/// <summary>
		/// 获取/设置 禁止关闭该表格列
		/// </summary>
		public bool Close
		{
			set { close = value; }
			get { return close; }
		}

		/// <summary>
		/// 获取/设置 列的显示状态
		/// </summary>
		public bool Show
		{
			set { show = value; }
			get { return show; }
		}

		/// <summary>
		/// 获取/设置 扩展
		/// </summary>
		public string Process
		{
			set { process = value; }
			get { return process; }
		}

		/// <summary>
		/// 获取/设置 当前列所涉及到的列表操作方式
		/// 1 列表
		/// 2 取反
		/// 3 修改
		/// 4 删除
		/// 5 排序ID
		/// 6 详情
		/// </summary>
		public string ColumnOperate
		{
			set { columnoperate = value; }
			get { return columnoperate; }
		}

		/// <summary>
		/// 获取/设置 当前列点击列表的跳转连接
		/// </summary>
		public string ColumnOperateListUrl
		{
			set { columnOperateListUrl = value; }
			get { return columnOperateListUrl; }
		}

		/// <summary>
		/// 获取/设置 当前列点击列表的跳转名称
		/// </summary>
		public string ColumnOperateListName
		{
			set { columnOperateListName = value; }
			get { return columnOperateListName; }
		}

		/// <summary>
		/// 获取/设置 当前列点击列表 弹出窗体宽度
		/// </summary>
		public string ColumnOperateListWinWidth
		{
			set { columnOperateListWinWidth = value; }
			get { return columnOperateListWinWidth; }
		}

		/// <summary>
		/// 获取/设置 当前列点击列表 弹出窗体高度
		/// </summary>
		public string ColumnOperateListWinHeight
		{
			set { columnOperateListWinHeight = value; }
			get { return columnOperateListWinHeight; }
		}

		/// <summary>
		/// 获取/设置 当前列点击列表的等待信息
		/// </summary>
		public string ColumnOperateListUrlMessage
		{
			set { columnOperateListUrlMessage = value; }
			get { return columnOperateListUrlMessage; }
		}

		/// <summary>
		/// 获取/设置 当前列点击取反的跳转连接
		/// </summary>
		public string ColumnOperateUrl
		{
			set { columnOperateUrl = value; }
			get { return columnOperateUrl; }
		}

		/// <summary>
		/// 获取/设置 当前列点击取反的等待信息
		/// </summary>
		public string ColumnOperateMessage
		{
			set { columnOperateMessage = value; }
			get { return columnOperateMessage; }
		}

		/// <summary>
		/// 获取/设置 当前列点击修改的跳转连接
		/// </summary>
		public string ColumnOperateModiUrl
		{
			set { columnOperateModiUrl = value; }
			get { return columnOperateModiUrl; }
		}

		/// <summary>
		/// 获取/设置 当前列点击修改保存的连接
		/// </summary>
		public string ColumnOperateModiSaveUrl
		{
			set { columnOperateModiSaveUrl = value; }
			get { return columnOperateModiSaveUrl; }
		}

		/// <summary>
		/// 获取/设置 当前列点击修改的等待信息
		/// </summary>
		public string ColumnOperateModiMessage
		{
			set { columnOperateModiMessage = value; }
			get { return columnOperateModiMessage; }
		}

		/// <summary>
		/// 获取/设置 当前列点击修改所要获取的表单 ID 若为""则为空
		/// </summary>
		public string ColumnOperateModiIDName
		{
			set { columnOperateModiIDName = value; }
			get { return columnOperateModiIDName; }
		}

		/// <summary>
		/// 获取/设置 当前列点击修改弹出窗体的宽度
		/// </summary>
		public string ColumnOperateModiWinWidth
		{
			set { columnOperateModiWinWidth = value; }
			get { return columnOperateModiWinWidth; }
		}

		/// <summary>
		/// 获取/设置 当前列点击修改弹出窗体的高度
		/// </summary>
		public string ColumnOperateModiWinHeight
		{
			set { columnOperateModiWinHeight = value; }
			get { return columnOperateModiWinHeight; }
		}

		/// <summary>
		/// 获取/设置 当前列点击删除的跳转连接
		/// </summary>
		public string ColumnOperateDelUrl
		{
			set { columnOperateDelUrl = value; }
			get { return columnOperateDelUrl; }
		}

		/// <summary>
		/// 获取/设置 当前列点击删除的等待信息
		/// </summary>
		public string ColumnOperateUrlMessage
		{
			set { columnOperateUrlMessage = value; }
			get { return columnOperateUrlMessage; }
		}

		/// <summary>
		/// 获取/设置 当前列点击详情的跳转连接
		/// </summary>
		public string ColumnOperateViewUrl
		{
			set { columnOperateViewUrl = value; }
			get { return columnOperateViewUrl; }
		}

		/// <summary>
		/// 获取/设置 当前列点击详情的等待信息
		/// </summary>
		public string ColumnOperateViewMessage
		{
			set { columnOperateViewMessage = value; }
			get { return columnOperateViewMessage; }
		}

		/// <summary>
		/// 获取/设置 当前列点击详情 弹出窗体宽度
		/// </summary>
		public string ColumnOperateViewWinWidth
		{
			set { columnOperateViewWinWidth = value; }
			get { return columnOperateViewWinWidth; }
		}

		/// <summary>
		/// 获取/设置 当前列点击详情 弹出窗体高度
		/// </summary>
		public string ColumnOperateViewWinHeight
		{
			set { columnOperateViewWinHeight = value; }
			get { return columnOperateViewWinHeight; }
		}

		#endregion
	}
}
