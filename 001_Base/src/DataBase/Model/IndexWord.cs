/*
 * Carries three text values as read-write properties with no checks between them; each starts
 * empty rather than null.
 */
namespace Base.DataBase.Model
{
    public class IndexWord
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
        /// <summary>
        /// Descending and IsIncluded are strings, not bools, so any text passes through unchanged
        /// and callers must agree on the values they store and compare.
        /// </summary>
        private string descending = "";
        public string Descending
        {
            get
            {
                return descending;
            }
            set
            {
                descending = value;
            }
        }
        private string isincluded = "";
        public string IsIncluded
        {
            get
            {
                return isincluded;
            }
            set
            {
                isincluded = value;
            }
        }
    }
}
