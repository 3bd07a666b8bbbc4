/*
 * Detects a file's text encoding. A byte-order mark selects UTF-16 big- or little-endian or UTF-8;
 * otherwise the content is scanned and taken as UTF-8 if it forms valid UTF-8 sequences and as
 * GB2312 if not. The file-name overloads cache the detected Encoding under an MD5 of the path and
 * fall back to the given default whenever anything throws. The stream overload reads from the
 * stream's current position and closes the stream when done.
 */
using System;
using System.IO;
using System.Text;
using Base.Fun;
using Base.Cache;

namespace Base.IO
{
	/// <summary>
	/// 页面编码类 
	/// </summary>
	public class Encod
	{
		public Encod()
		{
		}
        /// <summary>
        /// 获取文件编码方式
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static Encoding GetEncoding(string fileName)
        {
            return GetEncoding(fileName, Encoding.Default);
        }
        /// <summary>
        /// 获取文件编码方式
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public static Encoding GetEncoding(FileStream stream)
        {
            return GetEncoding(stream, Encoding.Default);
        }
		/// <summary> 

		/// Gets a FileEncodingType by reading the first 4 bytes of a file 

		/// </summary> 

		/// <param name="FileName"></param> 

        public static Encoding GetEncoding(String fileName, System.Text.Encoding defaultEncoding)
        {
            
            //使用缓存 
            global::Base.Cache.Cache objCache = new global::Base.Cache.Cache();

            //Md5加密，防止指针传送超出缓存限制 
            String cacheKey = Md5.MD5(fileName);
            //从缓存中取网页内码
            Object cacheObj = objCache.GetObject(cacheKey, null, "");
            // A cached value is cast to Encoding. A missing file, a failed read or a failed cast
            // all end in the catch and return defaultEncoding, which is not cached.
            Encoding fileEncoding = null;
            try
            {
                //如果在缓存中找到 
                if (cacheObj != null)
                {
                    fileEncoding = (System.Text.Encoding)cacheObj;
                }
                else
                {
                    using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        fileEncoding = GetEncoding(fs, defaultEncoding);
                    }
                    if (fileEncoding != null)
                    {
                        //写入缓存 
                        objCache.GetObject(cacheKey, fileEncoding, fileName);
                    }
                }
            }
            catch (Exception)
            {
                fileEncoding = defaultEncoding;
            }
            // Sits after the catch, so the cache is disposed on the failure path too.
            objCache.Dispose();
            return fileEncoding;
            
        }

        /// <summary>
        /// Input shorter than 4 bytes returns defaultEncoding unchanged. BinaryReader.Close also
        /// closes fs, so the caller's stream cannot be used afterwards.
        /// </summary>
        public static System.Text.Encoding GetEncoding(FileStream fs, System.Text.Encoding defaultEncoding)
        {

            Encoding r = defaultEncoding;


            BinaryReader binr = new BinaryReader(fs, System.Text.Encoding.Default);

            byte[] ss = binr.ReadBytes(4);


            if (ss.Length == 4)
            {
                // FE FF is the UTF-16 big-endian BOM.
                if (ss[0] == 0xFE && ss[1] == 0xFF)
                {

                    r = System.Text.Encoding.BigEndianUnicode;

                }
                else if (ss[0] == 0xFF && ss[1] == 0xFE)
                {

                    // FF FE marks UTF-16 little-endian, which is Encoding.Unicode; EF BB BF below
                    // marks UTF-8.
                    r = System.Text.Encoding.Unicode;

                }
                else if (ss[0] == 0xEF && ss[1] == 0xBB && ss[2] == 0xBF)
                {

                    r = System.Text.Encoding.UTF8;

                }
                else
                {
                    int FileLenth = 0;
                    int.TryParse(fs.Length.ToString(),out FileLenth);
                    // The first 4 bytes have already been read, so this reads the rest and the
                    // scan does not see them. A stream longer than int.MaxValue leaves FileLenth
                    // at 0, nothing is read, and the empty array counts as UTF-8.
                    ss = binr.ReadBytes(FileLenth);
                    if (IsUTF8Bytes(ss)) r = System.Text.Encoding.UTF8;
                    else r = System.Text.Encoding.GetEncoding("gb2312");
                    ss = null;
                }

            }
            
            binr.Close();
            binr = null;
            return r;

        }


        /// <summary>
        /// charByteCounter holds how many bytes the current character still needs. For a lead byte,
        /// each left shift that still leaves the top bit set adds one: 0xE4 (11100100) gives 3, so
        /// two continuation bytes of the form 10xxxxxx must follow, each lowering the count by one.
        /// A continuation byte in lead position, or more than 6 leading ones, returns false; pure
        /// ASCII returns true.
        /// </summary>
        private static bool IsUTF8Bytes(byte[] data)
        {
            int charByteCounter = 1;
            byte curByte; //当前分析的字节. 
            for (int i = 0; i < data.Length; i++)
            {
                curByte = data[i];
                if (charByteCounter == 1)
                {
                    if (curByte >= 0x80)
                    {
                        //判断当前 
                        while (((curByte <<= 1) & 0x80) != 0)
                        {
                            charByteCounter++;
                        }
                        //标记位首位若为非0 则至少以2个1开始 如:110XXXXX...........1111110X 
                        if (charByteCounter == 1 || charByteCounter > 6)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    //若是UTF-8 此时第一位必须为1 
                    if ((curByte & 0xC0) != 0x80)
                    {
                        return false;
                    }
                    charByteCounter--;
                }
            }
            // A sequence cut off at the end of the data throws here instead of returning false.
            // The file-name overload catches this and returns the default; the stream overload
            // passes it on.
            if (charByteCounter > 1)
            {
                throw new Exception("非预期的byte格式!");
            }
            return true;
        }

	}


}
