// A plain stand-in written for this project for the Aliyun OSS client: each bucket is a local folder
// (ALIYUN_OSS_DIR, or AliyunOSS under the temp folder), one subfolder per endpoint, and an object is a file in it.
using System;
using System.IO;

namespace Aliyun.OSS
{
    public class OssClient
    {
        private readonly string root;

        public OssClient(string endpoint, string accessKeyId, string accessKeySecret)
        {
            string baseDir = Environment.GetEnvironmentVariable("ALIYUN_OSS_DIR");
            if (string.IsNullOrEmpty(baseDir))
            {
                baseDir = Path.Combine(Path.GetTempPath(), "AliyunOSS");
            }
            root = Path.Combine(baseDir, Safe(endpoint));
        }

        /// <summary>Stores the file under the bucket with the key as its name.</summary>
        public PutObjectResult PutObject(string bucketName, string key, string fileToUpload)
        {
            string target = ObjectPath(bucketName, key);
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(fileToUpload, target, true);
            return new PutObjectResult { RequestId = Guid.NewGuid().ToString("N") };
        }

        /// <summary>Removes the object; a missing one is not an error.</summary>
        public void DeleteObject(string bucketName, string key)
        {
            string target = ObjectPath(bucketName, key);
            if (File.Exists(target))
            {
                File.Delete(target);
            }
        }

        private string ObjectPath(string bucketName, string key)
        {
            string bucket = Path.Combine(root, Safe(bucketName));
            string full = Path.GetFullPath(Path.Combine(bucket, (key ?? "").Replace('\\', '/').TrimStart('/')));
            if (!full.StartsWith(Path.GetFullPath(bucket) + Path.DirectorySeparatorChar))
            {
                throw new ArgumentException("key leaves the bucket: " + key);
            }
            return full;
        }

        private static string Safe(string name)
        {
            name = string.IsNullOrEmpty(name) ? "default" : name;
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }
            return name.Replace("..", "_");
        }
    }

    public class PutObjectResult
    {
        public string RequestId { get; set; }
    }
}
