/*
 * Holds four text values in read-write properties that start as empty strings, with no checks
 * linking them.
 */
namespace Base.DataBase.Model
{
    public class WordDes
    {
        private string objtype = "";
        public string ObjType
        {
            get
            {
                return objtype;
            }
            set
            {
                objtype = value;
            }
        }
        private string objname = "";
        public string ObjName
        {
            get
            {
                return objname;
            }
            set
            {
                objname = value;
            }
        }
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
        /// <summary>
        /// Inside a setter the name value refers to the implicit parameter, so a field with that
        /// name would be shadowed there and value = value would assign the parameter to itself; the
        /// underscore keeps the field reachable.
        /// </summary>
        private string _value = "";
        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }
    }
}
