using System.Collections.Generic;

namespace VelbeVio.Window.List.Model
{
	/// <summary>
	/// Settings model for one list grid: data URL, columns, paging, sort and the query parts given
	/// to the pager.
	/// </summary>
	public class Grid
	{
		#region 变量

		/// <summary>
		/// 数据信息获取连接
		/// </summary>
		private string url = "";

		/// <summary>
		/// 表明第N列信息
		/// 格式如下：
		///	{ display: 'ISO', name : 'iso', width : 40, sortable : true, align: 'left'},
		///	{ display: 'Name', name : 'name', width : 180, sortable : true, align: 'left'},
		///	{ display: 'Printable Name', name : 'printable_name', width : 180, sortable : true, align: 'left', hide: true},
		///	{ display: 'Capital', name : 'capital', width : 120, sortable : true, align: 'left'},
		///	{ display: 'Languages', name : 'languages', width : 170, sortable : false, align: 'right'}
		/// </summary>
		private List<GridHeader> colModel = new List<GridHeader>();

		/// <summary>
		/// 设置当前加载第一页
		/// </summary>
		private string page = "1";

		/// <summary>
		/// 排序字段 默认为ID
		/// </summary>
		private string sortname = "ID";

		/// <summary>
		/// 排序方式 true为从大到小 false为从小到大
		/// </summary>
		private bool sortorder = true;

		/// <summary>
		/// 是否需要分页
		/// </summary>
		private bool usepager = true;

		/// <summary>
		/// 当前表格宽度 默认为500可以设置为%
		/// </summary>
		private string width = "";

		/// <summary>
		/// 当前表格高度 默认为200可以设置为%
		/// </summary>
		private string height = "";

		/// <summary>
		/// 每页显示数
		/// </summary>
		private string pageSize = "15";

		/// <summary>
		/// 当前列表所涉及到的SQL
		/// </summary>
		private string Table_sqlstr = "";

		/// <summary>
		/// 表名称
		/// </summary>
		private string Table_tablename = "";

		/// <summary>
		/// 查询语句
		/// </summary>
		private string Table_filter = "";

		/// <summary>
		/// 排序
		/// </summary>
		private string Table_orderby = "";

		/// <summary>
		/// 字段名称
		/// </summary>
		private string Table_index = "";

		/// <summary>
		/// 显示的字段名称
		/// </summary>
		private string Table_field = "";

		/// <summary>
		/// 判断列表中操作按钮是否需要记住分页 true=记住 分页请在Page传输
		/// </summary>
		private bool setpagenum = false;

		/// <summary>
		/// 判断列表中选择按钮是否需要存在
		/// </summary>
		private bool showcheckbox = false;

		/// <summary>
		/// 当开启自动适应宽度时 功能按钮组合关闭按钮是否显示
		/// </summary>
		private bool showToggleBtn = false;

		/// <summary>
		/// 是否适应当前父级窗体自动宽度
		/// </summary>
		private bool isSetupAutoWidth = false;

		/// <summary>
		/// Whether popup windows opened from operation links can be dragged.
		/// </summary>
		private bool _WinDrag = false;
		#endregion

		#region 属性

		/// <summary>
		/// 获取/设置 数据信息获取连接
		/// </summary>
		public string _Url
		{
			set { url = value; }
			get { return url; }
		}

		/// <summary>
		/// 获取/设置 表明第N列信息
		/// 格式如下：
		/// { display: 'ISO', name : 'iso', width : 40, sortable : true, align: 'left'},
		/// { display: 'Name', name : 'name', width : 180, sortable : true, align: 'left'},
		/// { display: 'Printable Name', name : 'printable_name', width : 180, sortable : true, align: 'left', hide: true},
		/// { display: 'Capital', name : 'capital', width : 120, sortable : true, align: 'left'},
		/// { display: 'Languages', name : 'languages', width : 170, sortable : false, align: 'right'}
		/// </summary>
		public List<GridHeader> _ColModel
		{
			set { colModel = value; }
			get { return colModel; }
		}

		/// <summary>
		/// 获取 当前页
		/// </summary>
		public string GetPage
		{
			// Always "1"; no setter exists, and the page in use is read from the request.
			get { return page; }
		}

		/// <summary>
		/// 获取/设置 判断列表中操作按钮是否需要记住分页 true=记住 分页请在Page传输
		/// </summary>
		public bool SetPageNum
		{
			set { setpagenum = value; }
			get { return setpagenum; }
		}

		/// <summary>
		/// 获取/设置 判断列表中选择按钮是否需要存在
		/// </summary>
		public bool ShowCheckBox
		{
			set { showcheckbox = value; }
			get { return showcheckbox; }
		}

		/// <summary>
		/// 获取/设置 当开启自动适应宽度时 功能按钮组合关闭按钮是否显示
		/// </summary>
		public bool ShowToggleBtn
		{
			set { showToggleBtn = value; }
			get { return showToggleBtn; }
		}

		/// <summary>
		/// 获取/设置 是否适应当前父级窗体自动宽度
		/// </summary>
		public bool IsSetupAutoWidth
		{
			set { isSetupAutoWidth = value; }
			get { return isSetupAutoWidth; }
		}

		/// <summary>
		/// 获取/设置 排序字段
		/// </summary>
		public string SortName
		{
			set { sortname = value; }
			get { return sortname; }
		}

		/// <summary>
		/// 获取/设置 排序方式
		/// </summary>
		public bool SortOrder
		{
			set { sortorder = value; }
			get { return sortorder; }
		}

		/// <summary>
		/// 获取/设置 是否需要分页
		/// </summary>
		public bool UsePager
		{
			set { usepager = value; }
			get { return usepager; }
		}

		/// <summary>
		/// 获取/设置 当前表格宽度
		/// </summary>
		public string Width
		{
			set { width = value; }
			get { return width; }
		}

		/// <summary>
		/// 获取/设置 当前表格高度
		/// </summary>
		public string Height
		{
			set { height = value; }
			get { return height; }
		}

		/// <summary>
		/// 获取/设置 每页显示数
		/// </summary>
		public string PageSize
		{
			set { pageSize = value; }
			get { return pageSize; }
		}

		/// <summary>
		/// 获取/设置 当前列表所涉及到的SQL
		/// </summary>
		public string Table_SqlStr
		{
			set { Table_sqlstr = value; }
			get { return Table_sqlstr; }
		}

		/// <summary>
		/// 获取/设置 表名称
		/// </summary>
		public string _Table_TableName
		{
			set { Table_tablename = value; }
			get { return Table_tablename; }
		}

		/// <summary>
		/// 获取/设置 查询语句
		/// </summary>
		public string _Table_Filter
		{
			set { Table_filter = value; }
			get { return Table_filter; }
		}

		/// <summary>
		/// 获取/设置 排序
		/// </summary>
		public string _Table_OrderBy
		{
			set { Table_orderby = value; }
			get { return Table_orderby; }
		}

		/// <summary>
		/// 获取/设置 字段名称
		/// </summary>
		public string _Table_Index
		{
			set { Table_index = value; }
			get { return Table_index; }
		}

		/// <summary>
		/// 获取/设置 显示的字段名称
		/// </summary>
		public string _Table_Field
		{
			set { Table_field = value; }
			get { return Table_field; }
		}

		/// <summary>
		/// 获取/设置 操作窗体是否可以拖动
		/// </summary>
		public bool WinDrag
		{
			set { _WinDrag = value; }
			get { return _WinDrag; }
		}

		#endregion
	}
}
