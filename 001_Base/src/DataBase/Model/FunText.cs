/*
 * Wraps one text value in a read-write property that starts as an empty string, not null.
 */
namespace Base.DataBase.Model
{
    public class FunText
    {
        private string text = "";
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }
    }
}
