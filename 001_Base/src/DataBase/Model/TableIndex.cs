/*
 * Keeps a single text value in a read-write property, initially an empty string instead of null.
 */
namespace Base.DataBase.Model
{
    public class TableIndex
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
