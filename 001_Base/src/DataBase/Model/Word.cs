/*
 * Holds nine values of mixed types as independent read-write properties with no validation. Text
 * fields start empty, the two int fields start at zero, and most flags start at false; IsNullable
 * is the exception and starts true, so an instance that never sets it reports nullable.
 */
namespace Base.DataBase.Model
{
    public class Word
    {
        private string colname = "";
        public string ColName
        {
            get
            {
                return colname;
            }
            set
            {
                colname = value;
            }
        }
        private string typename = "";
        public string TypeName
        {
            get
            {
                return typename;
            }
            set
            {
                typename = value;
            }
        }
        private bool colstat = false;
        public bool ColStat
        {
            get
            {
                return colstat;
            }
            set
            {
                colstat = value;
            }
        }
        /// <summary>
        /// Xscale and Length accept any int, including zero and negatives; nothing here ties Length
        /// to TypeName or checks a range.
        /// </summary>
        private int xscale = 0;
        public int Xscale
        {
            get
            {
                return xscale;
            }
            set
            {
                xscale = value;
            }
        }
        private bool isfulltextindexed = false;
        public bool IsFulltextindexed
        {
            get
            {
                return isfulltextindexed;
            }
            set
            {
                isfulltextindexed = value;
            }
        }
        private int length = 0;
        public int Length
        {
            get
            {
                return length;
            }
            set
            {
                length = value;
            }
        }
        /// <summary>
        /// DefaultValue is stored as text whatever TypeName holds, so this class alone cannot tell
        /// an empty-string default apart from an unset one.
        /// </summary>
        private string defaultvalue = "";
        public string DefaultValue
        {
            get
            {
                return defaultvalue;
            }
            set
            {
                defaultvalue = value;
            }
        }
        private string defaultkeyname = "";
        public string DefaultKeyName
        {
            get
            {
                return defaultkeyname;
            }
            set
            {
                defaultkeyname = value;
            }
        }
        /// <summary>
        /// Because this starts true, the flag reads false only when a caller sets it to false.
        /// </summary>
        private bool isnullable = true;
        public bool IsNullable
        {
            get
            {
                return isnullable;
            }
            set
            {
                isnullable = value;
            }
        }
    }
}
