/*
 * Keeps values in the process-wide HttpRuntime.Cache, either as passed in by the caller or loaded
 * on a miss from a SQL query, a text file or an XML schema plus data file. Each loader first reads
 * through GetObject(key), which records in IsCache whether that read hit. Only on a miss does a
 * loader query or read, and then it stores the result. Entries expire after a number of seconds,
 * when a watched file changes, or never when the time is 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Web;
using System.Web.Caching;
using Base.Conn;

namespace Base.Cache
{
    /// <summary>
    /// 缓存辅助类，数据放在 HttpRuntime.Cache 中（控制台程序中同样可用）。
    /// 缓存时间单位为秒，0 为不过期
    /// </summary>
    public class Cache : IDisposable
    {
        /// <summary>
        /// Every Cache instance reads and writes this one application-wide store, so a key set
        /// through one instance is visible to all others and to any other code using
        /// HttpRuntime.Cache.
        /// </summary>
        private static System.Web.Caching.Cache Store
        {
            get { return HttpRuntime.Cache; }
        }

        /// <summary>
        /// Only GetObject(key) sets this, and every loader calls it first, so after a call it tells
        /// whether that call was served from the store.
        /// </summary>
        private bool _IsCache = false;
        /// <summary>
        /// 最近一次读取是否来自缓存
        /// </summary>
        public bool IsCache
        {
            get { return _IsCache; }
        }

        private static void Insert(string key, object obj, int CacheTime, CacheDependency dependency)
        {
            // A positive CacheTime becomes an absolute expiry: 60 expires the entry 60 seconds
            // after this insert. A value of 0 or less sets no expiry, so removal is left to a
            // dependency, clear or RemoveAllCache. Insert replaces any entry already under the
            // key.
            Store.Insert(key, obj, dependency, CacheTime > 0 ? DateTime.Now.AddSeconds(CacheTime) : System.Web.Caching.Cache.NoAbsoluteExpiration, System.Web.Caching.Cache.NoSlidingExpiration);
        }

        /// <summary>
        /// 读取缓存，没有时返回 null
        /// </summary>
        public object GetObject(string key)
        {
            object obj = Store[key];
            _IsCache = obj != null;
            return obj;
        }

        /// <summary>
        /// obj 为 null 时读取缓存；否则把 obj 存入缓存 CacheTime 秒并返回 obj
        /// </summary>
        public object GetObject(string key, object obj, int CacheTime)
        {
            // A null obj makes this a plain read, so one call serves as both getter and setter. A
            // non-null obj always overwrites the entry.
            if (obj == null)
            {
                return GetObject(key);
            }
            Insert(key, obj, CacheTime, null);
            return obj;
        }

        /// <summary>
        /// obj 为 null 时读取缓存；否则把 obj 存入缓存，文件 FileName 改动时失效
        /// </summary>
        public object GetObject(string key, object obj, string FileName)
        {
            if (obj == null)
            {
                return GetObject(key);
            }
            // The entry never expires by time, and with a null or empty FileName it has no
            // dependency either, so it stays until removed.
            Insert(key, obj, 0, string.IsNullOrEmpty(FileName) ? null : new CacheDependency(FileName));
            return obj;
        }

        /// <summary>
        /// 查询结果表，缓存 CacheTime 秒
        /// </summary>
        public DataTable getrows(string key, string sql, int CacheTime)
        {
            // The as cast treats an entry of another type under this key as a miss, and that entry
            // is then overwritten by the query result.
            DataTable dt = GetObject(key) as DataTable;
            if (dt == null)
            {
                Database db = new Database();
                try
                {
                    dt = db.GetData(sql);
                }
                finally
                {
                    // The connection is released even when GetData throws; the exception then
                    // propagates and nothing is cached.
                    db.Dispose();
                }
                Insert(key, dt, CacheTime, null);
            }
            return dt;
        }

        /// <summary>
        /// 查询第一行第一列的值，缓存 CacheTime 秒，没有值返回 ""
        /// </summary>
        public string GetValue(string key, string sql, int CacheTime)
        {
            object obj = GetObject(key);
            if (obj == null)
            {
                Database db = new Database();
                try
                {
                    obj = db.GetValue(sql);
                }
                finally
                {
                    db.Dispose();
                }
                // A missing or database-null value is stored as "" rather than null, so an empty
                // result is cached too and later calls hit instead of rerunning the query.
                obj = (obj == null || obj == DBNull.Value) ? "" : obj.ToString();
                Insert(key, obj, CacheTime, null);
            }
            return obj.ToString();
        }

        /// <summary>
        /// 用已打开的连接 db 带参数查询第一行第一列的值，缓存 CacheTime 秒
        /// </summary>
        public string GetValue(string key, string sql, int CacheTime, Database db, params DbParameter[] ps)
        {
            object obj = GetObject(key);
            if (obj == null)
            {
                // The caller owns db, and it is not disposed here; the parameters are used only on
                // a miss.
                obj = db.GetValue(sql, ps);
                obj = (obj == null || obj == DBNull.Value) ? "" : obj.ToString();
                Insert(key, obj, CacheTime, null);
            }
            return obj.ToString();
        }

        /// <summary>
        /// 文件文本，文件改动时缓存失效
        /// </summary>
        public string GetFile(string key, string FilePath)
        {
            string text = GetObject(key) as string;
            if (text == null)
            {
                text = Base.IO.File.ReadFile(FilePath);
                // The text is cached only when the file exists; otherwise it is returned uncached
                // and read again on the next call.
                if (System.IO.File.Exists(FilePath))
                {
                    Insert(key, text, 0, new CacheDependency(FilePath));
                }
            }
            return text;
        }

        /// <summary>
        /// 文本文件内容，文件改动时缓存失效
        /// </summary>
        public string GetTextFile(string key, string FilePath)
        {
            // Shares keys and entries with GetFile(key, FilePath).
            return GetFile(key, FilePath);
        }

        /// <summary>
        /// 由结构文件（XmlSchema）和数据文件（DataTable.WriteXml）读出的表，任一文件改动时缓存失效
        /// </summary>
        public DataTable GetFile(string key, string SchemaPath, string FilePath)
        {
            DataTable dt = GetObject(key) as DataTable;
            if (dt == null)
            {
                dt = new DataTable();
                // The schema is read on every miss, even without a data file, in which case an
                // empty table with the schema's columns is returned uncached.
                dt.ReadXmlSchema(SchemaPath);
                if (System.IO.File.Exists(FilePath))
                {
                    dt.ReadXml(FilePath);
                    Insert(key, dt, 0, new CacheDependency(new string[] { SchemaPath, FilePath }));
                }
            }
            return dt;
        }

        /// <summary>
        /// 删除一个缓存
        /// </summary>
        public void clear(string key)
        {
            // Removing a key that is not present does nothing.
            Store.Remove(key);
        }

        /// <summary>
        /// 清空全部缓存
        /// </summary>
        public static void RemoveAllCache()
        {
            // Keys are copied out first because the store cannot be changed while it is being
            // enumerated. This empties the whole shared store, including entries placed there by
            // other code.
            List<string> keys = new List<string>();
            IDictionaryEnumerator e = Store.GetEnumerator();
            while (e.MoveNext())
            {
                keys.Add(e.Key.ToString());
            }
            foreach (string key in keys)
            {
                Store.Remove(key);
            }
        }

        public void Dispose()
        {
            // Holds no resources; disposing only clears the hit flag.
            _IsCache = false;
        }
    }
}
