/*
 * Holds five text values in read-write properties that start as empty strings and are stored
 * exactly as assigned.
 */
namespace Base.DataBase.Model
{
    public class MdbMessage
    {
        private string name = "";
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        private string filename = "";
        public string FileName
        {
            get
            {
                return filename;
            }
            set
            {
                filename = value;
            }
        }
        /// <summary>
        /// Size and UsedSpace are held as strings, so no arithmetic, unit handling or range check
        /// happens here; any text, numeric or not, is kept verbatim.
        /// </summary>
        private string size = "";
        public string Size
        {
            get
            {
                return size;
            }
            set
            {
                size = value;
            }
        }
        private string usedspace = "";
        public string UsedSpace
        {
            get
            {
                return usedspace;
            }
            set
            {
                usedspace = value;
            }
        }
        /// <summary>
        /// FileID is also text; nothing here requires it to be numeric or unique across instances.
        /// </summary>
        private string fileid = "";
        public string FileID
        {
            get
            {
                return fileid;
            }
            set
            {
                fileid = value;
            }
        }
    }
}
