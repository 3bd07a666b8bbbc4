/*
 * Checks whether a file is an allowed type by testing its extension against a configured list and
 * then its leading bytes against the signature expected for that extension. FileType sets the
 * shared FileExt list and must run before IsPicture, because with the empty initial list every
 * nonempty extension is rejected. IsPicture reads up to six bytes and sends gif and swf files to
 * their own full-header checks. For other extensions it builds a key from the first two bytes and
 * looks it up in FileNumber. Any failure along the way yields false rather than an exception.
 */
using System;
using System.IO;
using System.Web;

namespace picfun
{
    public class Pic
    {
        /// <summary>
        /// Comma-separated extension list searched by IsPicture; it starts empty, so nothing with
        /// an extension passes until FileType is called.
        /// </summary>
        private string  FileExt ="";

        /// <summary>
        /// "0" picks the built-in image list, which is upper case and lowered at comparison time;
        /// anything else is stored lowercased as given, so "PNG,GIF" and "png,gif" behave alike. A
        /// null Type throws here.
        /// </summary>
        public void FileType(string Type)        
        {
            if(Type.Equals("0"))
            {
                FileExt = "JPG,GIF,BMP,JPEG,PNG";
            }
            else
            {
                FileExt = Type.ToLower();
            }
        }
        /// <summary>
        /// Str must be the lowercased extension and FileClass the decimal values of the first two
        /// bytes written back to back with no separator, e.g. bytes 1 and 23 give "123". Unknown
        /// extensions, and known ones with a different key, fall through to false. Several
        /// extensions share one key, so a match confirms only the two leading bytes, not the full
        /// format.
        /// </summary>
        private bool FileNumber(string Str, string FileClass)
        {
            switch (Str)
            {
                case "gif":
                    if (FileClass.Equals("7173")) { return true; }
                    break;
                case "jpg":
                case "jpeg":
                    if (FileClass.Equals("255216")) { return true; }
                    break;
                case "bmp":
                    if (FileClass.Equals("6677")) { return true; }
                    break;
                case "png":
                    if (FileClass.Equals("13780")) { return true; }
                    break;
                case "sln":
                    if (FileClass.Equals("77105")) { return true; }
                    break;
                case "aspx":
                    if (FileClass.Equals("239187")) { return true; }
                    break;
                case "cs":
                    if (FileClass.Equals("239187")) { return true; }
                    break;
                case "xml":
                    if (FileClass.Equals("6063")) { return true; }
                    break;

                case "xls":
                    if (FileClass.Equals("208207")) { return true; }
                    break;
                case "fla":
                    if (FileClass.Equals("208207")) { return true; }
                    break;
                case "doc":
                    if (FileClass.Equals("208207")) { return true; }
                    break;

                case "bak":
                    if (FileClass.Equals("8465")) { return true; }
                    break;
                case "exe":
                    if (FileClass.Equals("7790")) { return true; }
                    break;
                case "rar":
                    if (FileClass.Equals("8297")) { return true; }
                    break;
                case "swf":
                    if (FileClass.Equals("6787")) { return true; }
                    break;
                case "flv":
                    if (FileClass.Equals("7076")) { return true; }
                    break;
                case "html":
                    if (FileClass.Equals("6072")) { return true; }
                    break;
                case "rm":
                    if (FileClass.Equals("4682")) { return true; }
                    break;
                case "wmv":
                    if (FileClass.Equals("4838")) { return true; }
                    break;
                case "mkv":
                    if (FileClass.Equals("2669")) { return true; }
                    break;
            }
            return false;
        }
        public bool IsPicture(string filePath)
        {
            try
            {
                // The text after the last dot is taken as the extension; a path with no dot yields
                // the whole path.
                string[] vFile = filePath.Split(new char[] { '.' });
                string vFileExt = vFile[vFile.Length - 1].ToLower();
                // This is a substring search, so the extension only needs to appear somewhere in
                // FileExt, not as a whole list entry.
                if (FileExt.ToLower().IndexOf(vFileExt) == -1) { return false; }

                FileStream fs = new FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                BinaryReader r = new BinaryReader(fs);
                string bx = "";
                // ReadBytes returns fewer than six bytes for a short file; the length checks in
                // the header methods and the catch below cover that.
                byte[] buffer = r.ReadBytes(6);
                // The file is closed before any comparison, so the early returns below never leave
                // the handle open.
                r.Close();
                fs.Dispose();
                fs.Close();

                if (vFileExt.Equals("gif")) { return IsValidGif(buffer); }
                if (vFileExt.Equals("swf")) { return IsValidSwf(buffer); }
                // Only the first two bytes form the key; a file shorter than two bytes throws here
                // and the catch returns false.
                for (int i = 0; i < 2; i++)
                {
                    bx += buffer[i].ToString();
                }

                if (FileNumber(vFileExt, bx)) { return true; }
                return false;
            }
            catch
            {
                // Covers a missing or unreadable file and a null path alike, so callers cannot
                // tell a rejected file from an I/O error.
                return false;
            }
        }
        /// <summary>
        /// All six leading bytes must equal the fixed header, compared position by position;
        /// shorter or null buffers fail up front.
        /// </summary>
        protected static bool IsValidGif(byte[] source)
        {
            if (source == null || source.Length < 6) { return false; }
            byte[] header = new byte[] { 71, 73, 70, 56, 57, 97 };
            bool valid = true;
            int index = 0;
            foreach (byte b in header)
            {
                if (b != source[index])
                {
                    valid = false;
                    break;
                }
                index++;
            }
            return valid;
        }
        /// <summary>
        /// Compares the first three bytes with the header, except that the first byte may instead
        /// equal the compressed value; bytes two and three must match exactly.
        /// </summary>
        protected static bool IsValidSwf(byte[] source)
        {
            if (source == null || source.Length < 3)
            {
                HttpContext.Current.Response.Write("dd");
                return false;
            }
            byte compressed = 67;
            byte[] header = new byte[] { 70, 87, 83 };
            bool valid = true;
            int index = 0;
            foreach (byte b in header)
            {
                if (b != source[index])
                {
                    // A mismatch is tolerated only at index 0 when that byte is the compressed
                    // marker; any other mismatch ends the loop with false.
                    if (index != 0 || source[index] != compressed)
                    {
                        valid = false;
                        break;
                    }
                }
                index++;
            }
            return valid;
        }
    }
}
