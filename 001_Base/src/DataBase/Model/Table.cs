/*
 * Wraps one text value in a read-write property that starts as an empty string rather than null.
 */
namespace Base.DataBase.Model
{
    public class Table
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
    }
}
