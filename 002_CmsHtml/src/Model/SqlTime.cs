/*
 * Times one piece of template work: the constructor starts a Stopwatch, and Stop copies the
 * elapsed milliseconds into Time, appends a run marker to Label and drops the stopwatch. Depth and
 * TemID only store values for the caller.
 */
using System.Diagnostics;
using System.Timers;

namespace CmsHtml.Model
{
    public class SqlTime
    {
        private long time = 0;
        private int depth = 0;
        private Stopwatch oTime = new Stopwatch();

        /// <summary>
        /// 模板选择描述
        /// </summary>
        private string label = "";

        /// <summary>
        /// 模板ID
        /// </summary>
        private string temid = "";
        /// <summary>
        /// 构造器
        /// </summary>
        public SqlTime()
        {

            // Timing begins at construction, so create the object just before the work being
            // measured.
            oTime.Start();

        }
        /// <summary>
        /// 停止
        /// </summary>
        public void Stop()
        {
            // The null check makes Stop take effect once; later calls leave Time and Label
            // unchanged. Before Stop is called, Time reads 0.
            if (oTime != null)
            {
                label += "【运行】";
                time = oTime.ElapsedMilliseconds;
                oTime.Stop();
                oTime = null;
            }
        }
        /// <summary>
        /// 运行时间
        /// </summary>
        public long Time
        {
            get { return time; }
            set { time = value; }
        }
        /// <summary>
        /// 模板ID
        /// </summary>
        public string TemID
        {
            get { return temid; }
            set { temid = value; }
        }
        /// <summary>
        /// 标签深度
        /// </summary>
        public int Depth
        {
            get { return depth; }
            set { depth = value; }
        }
        /// <summary>
        /// 标签
        /// </summary>
        public string Label
        {
            get { return label; }
            // Setting Label after Stop replaces the appended marker as well.
            set { label = value; }
        }
    }
}
