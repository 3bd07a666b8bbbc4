/*
 * Data holder linking an article, identified by table, category and article ID, to a referenced
 * file. The constructor sets those four keys. It never sets IsOper, which starts as "0" rather
 * than "".
 */
namespace Web.Model.Admin
{
    /// <summary>
    /// 信息与引用文件的对应记录（Arti_Related_File_Log）
    /// </summary>
    public class Arti_Related_File_Log
    {
        public Arti_Related_File_Log()
        {
        }

        public Arti_Related_File_Log(string TableName, string ClassID, string ArtiID, string FileID)
        {
            this.TableName = TableName;
            this.ClassID = ClassID;
            this.ArtiID = ArtiID;
            this.FileID = FileID;
        }

        public string TableName { get; set; } = "";
        public string ClassID { get; set; } = "";
        public string ArtiID { get; set; } = "";
        public string FileID { get; set; } = "";
        public string IsOper { get; set; } = "0";
    }
}
