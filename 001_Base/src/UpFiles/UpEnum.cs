namespace Base.UpFiles
{
    public partial class UpFiles
    {
        /// <summary>
        /// 上传文件类型，对应 UpFileType：0 图片，1 视频，2 其它
        /// </summary>
        public enum UpEnum
        {
            image = 0,
            video = 1,
            other = 2
        }
    }
}
