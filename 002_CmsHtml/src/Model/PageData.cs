/*
 * Plain record of paging numbers: page, page maximum, total count, state, end page, sequence index
 * and page index, all ints that start at 0, plus IsNoPage, which starts false. No member computes
 * anything; callers must keep the values consistent with one another.
 */
using System;

namespace CmsHtml.Model
{
    public class PageData
    {
        private int _Page;
        /// <summary>
        /// 页码
        /// </summary>
        public int Page
        {
            get { return _Page; }
            set { _Page = value; }
        }
        /// <summary>
        /// PageMax, MaxCount and PageEnd have no initializer and start at 0 until a caller fills
        /// them in.
        /// </summary>
        private int _PageMax;
        /// <summary>
        /// 页码
        /// </summary>
        public int PageMax
        {
            get { return _PageMax; }
            set { _PageMax = value; }
        }
        private int _MaxCount;
        /// <summary>
        /// 页码
        /// </summary>
        public int MaxCount
        {
            get { return _MaxCount; }
            set { _MaxCount = value; }
        }
        /// <summary>
        /// The state is a bare int; its meanings are set by the callers, not by this class.
        /// </summary>
        private int _PageState;
        /// <summary>
        /// 状态
        /// </summary>
        public int PageState
        {
            get { return _PageState; }
            set { _PageState = value; }
        }

        private int _PageEnd;
        /// <summary>
        /// 页码
        /// </summary>
        public int PageEnd
        {
            get { return _PageEnd; }
            set { _PageEnd = value; }
        }
        private int _Index;

        /// <summary>
        /// 序列号
        /// </summary>
        public int Index
        {
            get { return _Index; }
            set { _Index = value; }
        }
        /// <summary>
        /// Explicitly zero, the same value the other ints get by default.
        /// </summary>
        private int _PageIndex=0;

        public int PageIndex
        {
            get { return _PageIndex; }
            set { _PageIndex = value; }
        }
        /// <summary>
        /// Starts false until a caller marks the paging as invalid.
        /// </summary>
        private bool _IsNoPage = false;

        /// <summary>
        /// 是否为非法无分页
        /// </summary>
        public bool IsNoPage
        {
            get { return _IsNoPage; }
            set { _IsNoPage = value; }
        }

    }
}
