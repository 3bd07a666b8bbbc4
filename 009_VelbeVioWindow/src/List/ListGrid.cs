/*
 * Builds the HTML and inline script for a flexigrid list page, and also answers that grid's own
 * data requests with JSON. A caller sets the Grid, Navigation, RibbonSearch, extra HTML and header
 * script through write-only properties, then calls GetList. GetList checks the posted "action":
 * when it is "grid" it returns only the JSON rows from ReadString. Otherwise it emits the
 * navigation, search and button HTML, a hidden table, and a script that configures flexigrid with
 * the column model, paging and the first page's rows. The grid URL gets "action=grid" appended, so
 * flexigrid's later data requests come back to the same page in read mode.
 */
using System;
using System.Data;
using System.Text;
using Base.Conn;
using Base.Error;
using Base.Fun;
using Base.Page;
using VelbeVio.Window.List.Grid;
using VelbeVio.Window.List.Grid.Model;
using VelbeVio.Window.List.Model;
using Web.Language;
using ColumnsType = Base.Conn.Json.ColumnsType;

namespace VelbeVio.Window.List
{
	/// <summary>
	/// flexgrid的列表HTML代码封装类
	/// </summary>
	public class ListGrid : IDisposable
	{
		/// <summary>
		/// 是否为数据信息读取页面
		/// </summary>
		private bool _IsPostBack = false;

		/// <summary>
		/// 搜索
		/// </summary>
		private RibbonSearch search;

		/// <summary>
		/// grid
		/// </summary>
		private Model.Grid grid;

		/// <summary>
		/// 导航
		/// </summary>
		private Navigation navi;

		/// <summary>
		/// 当前控件的ID，方便在页面存在多个控件时调用
		/// </summary>
		private string GridID = "";

		/// <summary>
		/// HTML信息
		/// </summary>
		private string html = "";

		/// <summary>
		/// 头部功能代码
		/// </summary>
		private string gridHeadJsFunctionCode = "";

		/// <summary>
		/// 初始化
		/// </summary>
		public ListGrid()
		{
			// Default ID is "flex_" plus a random part, so several grids on one page get distinct
			// table and search-container IDs.
			GridID = "flex_" + fun.GetGuidRandom(5, "1");
		}

		/// <summary>
		/// 初始化
		/// </summary>
		/// <param name="_GridID">当前控件的ID</param>
		public ListGrid(string _GridID)
		{
			// A null or empty ID falls back to the same random "flex_" ID as the parameterless
			// constructor.
			if (string.IsNullOrEmpty(_GridID))
			{
				GridID = "flex_" + fun.GetGuidRandom(5, "1");
			}
			else
			{
				GridID = _GridID;
			}
		}

		/// <summary>
		/// 是否为数据信息读取页面
		/// </summary>
		public bool IsPostBack
		{
			// Becomes true only after GetList has run in read-data mode.
			get { return _IsPostBack; }
		}

		/// <summary>
		/// 当前控件的ID，方便在页面存在多个控件时调用
		/// </summary>
		public string GetGridID
		{
			get { return GridID; }
		}

		/// <summary>
		/// 获取/设置 搜索
		/// </summary>
		public RibbonSearch Search
		{
			set { search = value; }
		}

		/// <summary>
		/// 获取/设置 HTML信息
		/// </summary>
		public string Html
		{
			set { html = value; }
		}

		/// <summary>
		/// 获取/设置 grid
		/// </summary>
		public Model.Grid _Grid
		{
			// Must be set before GetList in read-data mode, because grid.PageSize is read there
			// without a null check; in list mode a null grid only leaves out the table and script.
			set { grid = value; }
		}

		/// <summary>
		/// 获取/设置 导航
		/// </summary>
		public Navigation _Navi
		{
			set { navi = value; }
		}

		/// <summary>
		/// 获取/设置 头部功能代码
		/// </summary>
		public string GridHeadJsFunctionCode
		{
			set { gridHeadJsFunctionCode = value; }
		}

		/// <summary>
		/// 获取代码
		/// </summary>
		/// <returns></returns>
		public string GetList()
		{
			// Column is null and the search-field array is empty.
			return GetList(null);
		}

		/// <summary>
		/// 读取数据
		/// </summary>
		/// <param name="Column"></param>
		/// <param name="PageSize">每页条数</param>
		/// <param name="obj"></param>
		/// <returns></returns>
		private string ReadString(ColumnsType Column, string PageSize, params object[] obj)
		{
			// Fetches one page of rows through Dividepage using the grid's SQL, table, filter,
			// order, index and field settings. Any exception, including a non-numeric PageSize
			// such as "abc" failing int.Parse, is logged and the method returns "". The DataTable
			// and Dividepage are disposed in every case.
			string json = "";
			DataTable dt = new DataTable();
			Dividepage d = new Dividepage();
			try
			{
				d.PageSize = int.Parse(PageSize);
				d.SqlStr = grid.Table_SqlStr;
				d.TableName = grid._Table_TableName;
				d.Filter = grid._Table_Filter;
				d.OrderBy = grid._Table_OrderBy;
				d.Index = grid._Table_Index;
				d.Field = grid._Table_Field;
				d.IsMaxPage = true;
				dt = d.getrows();

				// d.Page and d.TotalRow are only meaningful after getrows has run, so this line
				// must stay after it.
				json = Json.DataTable2Json(d.Page, d.TotalRow, dt, Column, grid.Table_SqlStr, obj);
			}
			catch (Exception ex)
			{
				Error.WriteError(ex);
			}
			finally
			{
				dt.Dispose();
				d.Dispose();
			}
			return json;
		}

		/// <summary>
		/// 生成列点击列表方法
		/// </summary>
		/// <param name="col">列信息</param>
		/// <param name="IsAllCol">是否为所有的列都是点击事件</param>
		/// <returns></returns>
		private string View_ColumnOperateList(GridHeader col, bool IsAllCol)
		{
			// Two forms. When both popup width and height pass fun.pnumeric, the link opens a
			// GridModiy window; otherwise it calls AjaxFun with the list URL and loads the result
			// into '.Rnr'. IsAllCol=true yields a JavaScript statement that appends a link with a
			// fixed label to the client variable str. false yields a ",process:function(value,id)"
			// fragment that wraps the cell value in the link.
			string strvalue = "";
			if (fun.pnumeric(col.ColumnOperateListWinHeight) && fun.pnumeric(col.ColumnOperateListWinWidth))
			{
				M_GridModiy mm = new M_GridModiy();
				// The literal text "+id+", quotes included, is spliced into the generated
				// JavaScript string so that it inserts the row id passed to the process function.
				mm._gridList = @""""
							   + "+id+"
							   + @"""";
				mm._Url = col.ColumnOperateListUrl;
				mm._Title = fun.NoSql(col.ColumnOperateListUrlMessage);
				mm._ReturnUrl = "";
				mm._W = col.ColumnOperateListWinWidth;
				mm._H = col.ColumnOperateListWinHeight;
				mm.Diag = grid.WinDrag;
				if (IsAllCol)
				{
					strvalue = @"str+=""<a href=\""\"" onclick=\""" + GridModiy.ReturnFunction(mm, false) + @";return false;\"">" + col.ColumnOperateListName + @"</a>"";";
				}
				else
				{
					strvalue = @",process:function(value,id){return ""<a href=\""\"" onclick=\""" + GridModiy.ReturnFunction(mm, false) + @";return false;\"">""+value+""</a>"";}";
				}
			}
			else
			{
				if (IsAllCol)
				{
					// The row id is posted under the key "ID", with the column's message and
					// '.Rnr' as the target.
					strvalue = @"str+=""<a href=\""\"" onclick=\""AjaxFun('" + col.ColumnOperateListUrl + @"', 'ID=""+id+""', '" + fun.NoSql(col.ColumnOperateListUrlMessage) + @"', '.Rnr');return false;\"">" + col.ColumnOperateListName + @"</a>"";";
				}
				else
				{
					strvalue = @",process:function(value,id){return ""<a href=\""\"" onclick=\""AjaxFun('" + col.ColumnOperateListUrl + @"', 'ID=""+id+""', '" + fun.NoSql(col.ColumnOperateListUrlMessage) + @"', '.Rnr');return false;\"">""+value+""</a>"";}";
				}
			}
			return strvalue;
		}

		/// <summary>
		/// 生成列点击修改方法
		/// </summary>
		/// <param name="col">列信息</param>
		/// <param name="IsAllCol">是否为所有的列都是点击事件</param>
		/// <returns></returns>
		private string View_ColumnOperateModi(GridHeader col, bool IsAllCol)
		{
			M_GridModiy mm = new M_GridModiy();
			mm._gridList = @""""
						   + "+id+"
						   + @"""";
			mm._Url = col.ColumnOperateModiUrl;
			mm._Title = fun.NoSql(col.ColumnOperateModiMessage);
			// An empty save URL is passed on as the literal text "null".
			mm._ReturnUrl = string.IsNullOrEmpty(col.ColumnOperateModiSaveUrl) ? "null" : col.ColumnOperateModiSaveUrl;
			mm._W = col.ColumnOperateModiWinWidth;
			mm._H = col.ColumnOperateModiWinHeight;
			mm._FormName = col.ColumnOperateModiIDName;
			mm.Diag = grid.WinDrag;
			if (IsAllCol)
			{
				return @"str+=""<a href=\""\"" onclick=\""" + GridModiy.ReturnFunction(mm, false) + @";return false;\"" >修改</a>"";";
			}
			else
			{
				return @",process:function(value,id){return ""<a href=\""\"" onclick=\""" + GridModiy.ReturnFunction(mm, false) + @";return false;\"" >""+value+""</a>"";}";
			}
		}

		/// <summary>
		/// 生成列点击删除方法
		/// </summary>
		/// <param name="col">列信息</param>
		/// <param name="IsAllCol">是否为所有的列都是点击事件</param>
		/// <returns></returns>
		private string View_ColumnOperateDel(GridHeader col, bool IsAllCol)
		{
			// Delete only needs the URL and the row id; it takes no title or window size.
			M_GridDel md = new M_GridDel();
			md._gridList = @""""
						   + "+id+"
						   + @"""";
			md._Url = col.ColumnOperateDelUrl;
			if (IsAllCol)
			{
				// This label goes through Language.getKeyValue, unlike the fixed modify label
				// above.
				return @"str+=""<a href=\""#\"" onclick=\""" + GridDel.ReturnFunction(md, false) + @";return false;\"">" + Language.getKeyValue("删除") + @"</a>"";";
			}
			else
			{
				return @",process:function(value,id){return ""<a href=\""#\"" onclick=\""" + GridDel.ReturnFunction(md, false) + @";return false;\"">""+value+""</a>"";}";
			}
		}

		/// <summary>
		/// 生成列点击详情方法
		/// </summary>
		/// <param name="col">列信息</param>
		/// <param name="IsAllCol">是否为所有的列都是点击事件</param>
		/// <returns></returns>
		private string View_ColumnOperateView(GridHeader col, bool IsAllCol)
		{
			M_GridModiy mm = new M_GridModiy();
			mm._gridList = @""""
						   + "+id+"
						   + @"""";
			mm._Url = col.ColumnOperateViewUrl;
			mm._Title = fun.NoSql(col.ColumnOperateViewMessage);
			mm._ReturnUrl = "";
			mm._W = col.ColumnOperateViewWinWidth;
			mm._H = col.ColumnOperateViewWinHeight;
			mm.Diag = grid.WinDrag;
			if (IsAllCol)
			{
				return @"str+=""<a href=\""#\"" onclick=\""" + GridModiy.ReturnFunction(mm, false) + @";return false;\"" >" + Language.getKeyValue("详情") + @"</a>"";";
			}
			else
			{
				return @",process:function(value,id){return ""<a href=\""#\"" onclick=\""" + GridModiy.ReturnFunction(mm, false) + @";return false;\"" >""+value+""</a>"";}";
			}
		}

		/// <summary>
		/// 获取是否为读取数据信息
		/// </summary>
		/// <returns></returns>
		public bool GetIsReadData()
		{
			// Read-data mode is signalled by action=grid, which GetList appends to grid._Url for
			// flexigrid's requests.
			string action = Fetch.getpost("action");
			return action.Equals("grid");
		}

		/// <summary>
		/// 获取列表
		/// </summary>
		/// <param name="Column">获取列表字符所需字段名称,格式为 [["模型字段",bool(是否增加双引号)]]</param>
		/// <param name="obj">当进行数据搜索时要搜索的字段 格式为 ["模型字段","模型字段"...]</param>
		/// <returns></returns>
		public string GetList(ColumnsType Column, params object[] obj)
		{
			StringBuilder s = new StringBuilder();
			if (GetIsReadData())
			{
				//当为数据信息读取页面
				_IsPostBack = true;
				// In read mode only the JSON is returned; navigation, search and extra HTML are
				// not rendered.
				s.Append(ReadString(Column, grid.PageSize, obj));
			}
			else
			{
				//当为数据列表页面
				if (navi != null)
				{
					s.Append(GetNavigation(navi));
				}

				//加载搜索与html
				if (!string.IsNullOrEmpty(html) || search != null)
				{
					// This wrapper div is written whenever html or search is set, even when
					// GetSearch and GetButton both return "".
					s.Append("<div class=\"Tgnk\">\r\n");

					//加载搜索信息
					s.Append(GetSearch(search, html, GridID));

					//加载HTML信息
					s.Append(GetButton(html));

					s.Append("</div>\r\n");
				}

				// A page value that fails fun.pnumeric falls back to "1".
				string page = Fetch.getpost("Page");
				if (!fun.pnumeric(page))
				{
					page = "1";
				}

				if (grid != null)
				{
					string jgvalue = "";
					//如果设置了记住当前也为当加载首页时可用
					if (grid.SetPageNum && page.Equals("1"))
					{
						//获取列参数字段
						string col = grid._Table_Index;
						// Strips any table prefix and brackets to get the posted field name. For
						// example, "a.[ID]" splits to "[ID]" and trims to "ID". Only the second
						// dot segment is kept.
						if (!string.IsNullOrEmpty(col))
						{
							if (col.Contains(@"."))
							{
								col = col.Split('.')[1];
							}
							col = (col.TrimEnd(']')).TrimStart('[');

							//获取当前列字段值
							jgvalue = Fetch.getpost(col);
							// With a numeric value, such as ID=42 posted, PageNum.GetPage receives
							// the index, value, order, table, filter and page size and returns the
							// page to open instead of page 1.
							if (fun.pnumeric(jgvalue))
							{
								//根据当前所在列的值计算要跳转的分页
								page = PageNum.GetPage(grid._Table_Index, jgvalue, grid._Table_OrderBy, grid._Table_TableName,
													   grid._Table_Filter, int.Parse(grid.PageSize));
							}
							else
							{
								//如果列的字段值不正确
								jgvalue = "";
							}
						}
					}
					// The table starts hidden, and the flexigrid call below targets it by GridID.
					s.Append(
						@"<div class=""RtbK""><table id=""" + GridID + @""" style=""display: none;""></table></div>" +
						"\r\n");
					s.Append(@"<script type=""text/javascript"">" + "\r\n");
					s.Append(@"    var gridList= $(""#" + GridID + @""").flexigrid" + "\r\n");
					s.Append(@"    (" + "\r\n");
					s.Append(@"    {" + "\r\n");
					// Adds "action=grid" with "&" if the URL already has a query string and "?" if
					// not.
					s.Append(@"    url: '" + grid._Url + (grid._Url.Contains("?") ? "&" : "?") + "action=grid'," + "\r\n");
					s.Append(@"    newp:" + page + @"," + "\r\n");
					s.Append(@"    dataType: 'json'," + "\r\n");
					if (grid._ColModel != null && grid._ColModel.Count > 0)
					{
						s.Append(@"    colModel: [" + "\r\n");
						StringBuilder cols = new StringBuilder();
						// Only the first column with MinWidth > 0 gets the SmallFun width
						// expression plus autoSize:true; later ones keep a plain width. For
						// example, widths 100/200/80 with MinWidth 0/150/50 give "100",
						// "SmallFun('.Rnr',200,150),autoSize:true" and "80".
						bool SmallFun = true;
						string width = "";

						foreach (GridHeader c in grid._ColModel)
						{
							width = c._Width.ToString();
							if (c.MinWidth > 0)
							{
								if (SmallFun)
								{
									width = "SmallFun('.Rnr'," + width + "," + c.MinWidth + "),autoSize:true";
									SmallFun = false;
								}
							}
							// display, name and align are single-quoted, while Field and width are
							// written unquoted. noSize, autoSize, hide, close:false and show:false
							// appear only when they differ from the defaults.
							cols.Append(@"       { display: '" + c._Display + "', name: '" + c._Name + "'," +
										(c.NoSize ? "noSize:true," : "") + " width: " + width + "," + (!string.IsNullOrEmpty(c.Field) ? "Field:" + c.Field + "," : "") +
										" sortable: " + (c.Sortable ? "true" : "false") +
										(c.IsAutoSize ? ",autoSize:true" : "") + ", align: '" + c.Align + "'" + (c.Hide ? ",hide:true" : "") + (!c.Close ? ",close:false" : "") + (!c.Show ? ",show:false" : "") + @"");
							// A non-empty custom Process replaces every ColumnOperate behaviour
							// for this column.
							if (string.IsNullOrEmpty(c.Process))
							{
								if (!string.IsNullOrEmpty(c.ColumnOperate))
								{
									// A one-character code picks a single operation that wraps the
									// cell value. Longer codes are tested digit by digit with
									// Contains, and only 1, 3, 4 and 6 take part there. Any
									// operation whose URL is empty is skipped.
									if (c.ColumnOperate.Length == 1)
									{
										if (c.ColumnOperate.Equals(@"1") && !string.IsNullOrEmpty(c.ColumnOperateListUrl))
										{
											//生成单列点击列表方法
											cols.Append(View_ColumnOperateList(c, false));
										}

										if (c.ColumnOperate.Equals(@"2"))
										{
											//生成单列点击直接取反方法
											if (!string.IsNullOrEmpty(c.ColumnOperateUrl))
											{
												// Clicking posts the row id, and the callback
												// replaces the link text with ShowTrueOrFalse of the
												// response. Without a URL the value is only
												// displayed through ShowTrueOrFalse.
												cols.Append(@",process:function(value,id){return ""<a href=\""#\"" onclick=\""var obj=this;AjaxFun('" + c.ColumnOperateUrl + @"', 'id=""+id+""', '" + fun.NoSql(c.ColumnOperateMessage) + @"',function(html){$(obj).html(ShowTrueOrFalse(html,''));});return false;\"">""+ShowTrueOrFalse(value,"""")+""</a>"";}");
											}
											else
											{
												cols.Append(@",process:function(value,id){return ShowTrueOrFalse(value);}");
											}
										}

										if (c.ColumnOperate.Equals(@"3") && !string.IsNullOrEmpty(c.ColumnOperateModiUrl))
										{
											//生成单列点击修改方法
											cols.Append(View_ColumnOperateModi(c, false));
										}

										if (c.ColumnOperate.Equals(@"4") && !string.IsNullOrEmpty(c.ColumnOperateDelUrl))
										{
											//生成单列点击删除方法
											cols.Append(View_ColumnOperateDel(c, false));
										}

										if (c.ColumnOperate.Equals(@"5"))
										{
											//生成文本框数据排序ID
											cols.Append(
												@",process:function(value,id){return ""<input type='text' name='orderid' id='orderid' value='""+value+""' size='3' maxlength='5'><input type='hidden' name='orderid' id='orderid' value='""+id+""'>"";}");
										}
										if (c.ColumnOperate.Equals(@"6") && !string.IsNullOrEmpty(c.ColumnOperateViewUrl))
										{
											//生成单列点击详情方法
											cols.Append(View_ColumnOperateView(c, false));
										}
									}
									else
									{
										//生成所有所涉及到的单个列的方法
										StringBuilder str = new StringBuilder();
										if (c.ColumnOperate.Contains(@"1") && !string.IsNullOrEmpty(c.ColumnOperateListUrl))
										{
											//生成所有列点击列表方法
											str.Append(View_ColumnOperateList(c, true));
										}

										if (c.ColumnOperate.Contains(@"3") && !string.IsNullOrEmpty(c.ColumnOperateModiUrl))
										{
											// A " | " separator is added only when an earlier link
											// exists. For example, "134" gives list | modify |
											// delete links.
											if (str.Length > 0) { str.Append(@"str+="" | "";"); }
											//生成所有列点击修改方法
											str.Append(View_ColumnOperateModi(c, true));
										}

										if (c.ColumnOperate.Contains(@"4") && !string.IsNullOrEmpty(c.ColumnOperateDelUrl))
										{
											if (str.Length > 0)
											{
												str.Append(@"str+="" | "";");
											}

											//生成所有列点击删除方法
											str.Append(View_ColumnOperateDel(c, true));
										}
										if (c.ColumnOperate.Contains(@"6") && !string.IsNullOrEmpty(c.ColumnOperateViewUrl))
										{
											if (str.Length > 0)
											{
												str.Append(@"str+="" | "";");
											}

											//生成所有列点击详情方法
											str.Append(View_ColumnOperateView(c, true));
										}
										if (str.Length > 0)
										{
											// Declares str, runs the collected statements and
											// returns it. If nothing was collected, no process is
											// emitted and the raw value shows.
											cols.Append(@",process:function(value,id){var str="""";" + str.ToString() + "return str;}");
										}
									}
								}
							}
							else
							{
								cols.Append(@",process:" + c.Process);
							}
							cols.Append(" },\r\n");
						}
						// Each column ends with " },\r\n", so cutting three characters removes the
						// last ",\r\n" and leaves no trailing comma. The Count > 0 check
						// guarantees there is at least one column.
						s.Append(cols.ToString().Substring(0, cols.ToString().Length - 3) + "\r\n");
						cols = null;
						s.Append(@"    ]," + "\r\n");
					}
					s.Append(@"    showcheckbox:" + (grid.ShowCheckBox ? "true" : "false") + @"," + "\r\n");
					s.Append(@"    sortname: """ + grid.SortName + @"""," + "\r\n");
					// SortOrder true means "desc".
					s.Append(@"    sortorder: """ + (grid.SortOrder ? "desc" : "asc") + @"""," + "\r\n");
					s.Append(@"    usepager: " + (grid.UsePager ? "true" : "false") + @"," + "\r\n");
					s.Append(@"    singleSelect: false," + "\r\n");
					s.Append(@"    useRp: false," + "\r\n");
					s.Append(@"    rp: " + grid.PageSize + @"," + "\r\n");
					if (grid.SetPageNum && !string.IsNullOrEmpty(jgvalue))
					{
						s.Append(@"    updateid:" + jgvalue + @"," + "\r\n");
					}
					s.Append(@"    autoload:true," + "\r\n");
					// The first page's rows come from the same ReadString call used in read mode
					// and are embedded directly in the options.
					s.Append(@"    PageOneValue:" + ReadString(Column, grid.PageSize, obj) + @",");
					s.Append(@"    showTableToggleBtn: false," + "\r\n");
					s.Append(@"    showToggleBtn:" + (grid.ShowToggleBtn ? "true" : "false") + @"," + "\r\n");
					s.Append(@"    isSetupAutoWidth:" + (grid.IsSetupAutoWidth ? "true" : "false") + @"," + "\r\n");
					// The 500×200 defaults apply only when both Width and Height are empty; if
					// either is set, both are written as they stand.
					if (string.IsNullOrEmpty(grid.Width) && string.IsNullOrEmpty(grid.Height))
					{
						s.Append(@"    width: 500," + "\r\n");
						s.Append(@"    height: 200" + "\r\n");
					}
					else
					{
						s.Append(@"    width: " + grid.Width + @"," + "\r\n");
						s.Append(@"    height: " + grid.Height + "\r\n");
					}

					s.Append(@"    }" + "\r\n");
					s.Append(@"    );" + "\r\n");

					// The header script is inserted after gridList exists, so it can refer to it.
					s.Append(gridHeadJsFunctionCode);
					// The third GridFun argument depends on the extra content: 75 with neither
					// search HTML nor extra html, 115 with one of them, 155 with both.
					if (string.IsNullOrEmpty(grid.Width) && string.IsNullOrEmpty(grid.Height))
					{
						if (search == null || string.IsNullOrEmpty(search._Html))
						{
							if (string.IsNullOrEmpty(html))
							{
								s.Append(@"GridFun("".Rnr"", gridList, 75, 2);" + "\r\n");
							}
							else
							{
								s.Append(@"GridFun("".Rnr"", gridList, 115, 2);" + "\r\n");
							}
						}
						else
						{
							if (string.IsNullOrEmpty(html))
							{
								s.Append(@"GridFun("".Rnr"", gridList, 115, 2);" + "\r\n");
							}
							else
							{
								s.Append(@"GridFun("".Rnr"", gridList, 155, 2);" + "\r\n");
							}
						}
					}
					else
					{
						// With an explicit size, that size is passed to flexResizeAutoSize instead
						// of GridFun.
						s.Append(@"gridList.flexResizeAutoSize(" + grid.Width + @", " + grid.Height + @");" + "\r\n");
					}


					s.Append(@"</script>" + "\r\n");
				}
			}
			return s.ToString();
		}

		/// <summary>
		/// 获取搜索html
		/// </summary>
		/// <param name="Search"></param>
		/// <param name="Html"></param>
		/// <param name="GridID"></param>
		/// <returns></returns>
		private static string GetSearch(RibbonSearch Search, string Html, string GridID)
		{
			// Renders only when Search has non-empty _Html; the padding style is added only when
			// there is no extra html. The search button reloads the grid with the values read from
			// the SearchInputValue_ container for this grid. Extra buttons with an empty _Url are
			// skipped, and OtherButtonHtml is appended unchanged.
			StringBuilder s = new StringBuilder();
			if (Search != null && !string.IsNullOrEmpty(Search._Html))
			{
				s.Append(@"<div class=""Rtss""" + (string.IsNullOrEmpty(Html) ? @" style=""padding-bottom:5px;""" : "") + @">" + "\r\n");
				s.Append("<div style=\"float:left\" id=\"SearchInputValue_" + GridID + "\">" + Search._Html + "</div>\r\n");
				s.Append(@"<div style=""float:left;"">" + "\r\n");
				s.Append("<input type=\"submit\" name=\"button\" id=\"button\" value=\"" + Language.getKeyValue("搜索") + "\" onclick=\"$('#" + GridID + "').flexReload(ReadInputValue('SearchInputValue_" + GridID + "'));\" icon=\"icon-search\" />\r\n");
				if (Search.OtherButton != null)
				{
					foreach (RibbonSearch_OtherButton But in Search.OtherButton)
					{
						if (!string.IsNullOrEmpty(But._Url))
						{
							s.Append("<input icon=\"icon-" + But._Icon + "\" type=\"button\" onclick=\"AjaxFun('" + But._Url + "', ReadInputValue('SearchInputValue_" + GridID + "'), '" + But._Message + "');\" value=\"" + But._Name + "\" />\r\n");
						}
					}
				}
				s.Append(Search.OtherButtonHtml);
				s.Append("</div>\r\n");
				s.Append("</div>\r\n");
			}
			return s.ToString();
		}

		/// <summary>
		/// 获取HTML代码
		/// </summary>
		/// <param name="Html"></param>
		/// <returns></returns>
		private static string GetButton(string Html)
		{
			// Returns "" for empty html; otherwise it wraps the html unchanged in a gnANk div.
			StringBuilder s = new StringBuilder();
			if (!string.IsNullOrEmpty(Html))
			{
				s.Append(@"<div class=""gnANk"">" + "\r\n");
				s.Append(Html);
				s.Append("</div>\r\n");
			}
			return s.ToString();
		}

		/// <summary>
		/// 获取导航
		/// </summary>
		/// <param name="navi"></param>
		/// <returns></returns>
		private static string GetNavigation(Navigation navi)
		{
			// Renders nothing without a navigation name. Each tab with a URL becomes an AjaxFun
			// link into '.Rnr', and the selected tab gets class dq.
			StringBuilder s = new StringBuilder();
			if (navi != null && !string.IsNullOrEmpty(navi._NavigationName))
			{
				s.Append("<div class=\"Rtop\">");
				s.Append("<div class=\"RlmM\">" + navi._NavigationName + "</div>\r\n");
				if (navi.NavigationTab.Count > 0)
				{
					foreach (NavigationTab w in navi.NavigationTab)
					{
						if (!string.IsNullOrEmpty(w._Url))
						{
							s.Append("<a href=\"#\" onclick=\"AjaxFun('" + w._Url + "', '" + w._Action + "', '" + w._Message + "', '.Rnr');return false;\" " + (w._IsSelect ? @"Class=""dq""" : "") + ">" + w._Name + "</a>");
						}
					}
				}
				s.Append("</div>\r\n");
			}
			return s.ToString();
		}

		/// <summary>
		/// Nothing to release here; ReadString disposes its DataTable and Dividepage itself.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
