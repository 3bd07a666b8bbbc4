/*
 * Holds five independent text values behind plain read-write properties, with no validation,
 * parsing or links between them. Each backing field starts as an empty string, so a new instance
 * reads "" rather than null until a caller assigns something else.
 */
namespace Base.DataBase.Model
{
    public class FunMessage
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
        private string urn = "";
        public string Urn
        {
            get
            {
                return urn;
            }
            set
            {
                urn = value;
            }
        }
        private string schema = "";
        public string Schema
        {
            get
            {
                return schema;
            }
            set
            {
                schema = value;
            }
        }
        private string funtype = "";
        public string FunType
        {
            get
            {
                return funtype;
            }
            set
            {
                funtype = value;
            }
        }
        /// <summary>
        /// CreateData is kept as raw text like the other fields; nothing here converts it to a date
        /// or number, or checks it as one.
        /// </summary>
        private string createdata = "";
        public string CreateData
        {
            get
            {
                return createdata;
            }
            set
            {
                createdata = value;
            }
        }
    }
}
