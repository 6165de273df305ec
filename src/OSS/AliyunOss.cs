/*
 * Wraps one OSS client in a lazily created singleton, built once from the fixed endpoint and
 * credentials below. Through it the class lists, creates and deletes buckets, uploads, downloads,
 * deletes and copies objects, and makes presigned URLs for uploading, reading and deleting. Each
 * method calls the client directly, and any exception reaches the caller, either rethrown or
 * uncaught. Each method takes the bucket name as a parameter, except getUrl, which uses the static
 * bucketName field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Aliyun.OSS;
using Aliyun.OSS.Common;

namespace ObroVel.OSS
{
    /// <summary>
    /// 阿里云对象存储服务 
    /// https://github.com/aliyun/aliyun-oss-csharp-sdk/
    /// </summary>
    public class AliyunOss
    {

        // 从OSS获得  
        private const string accessKeyId = "YOUR_ACCESS_KEY_ID";
        private const string accessKeySecret = "YOUR_ACCESS_KEY_SECRET";
        // 此处地址是OSS的链接地址
        private const string endpoint = "https://oss-cn-shenzhen.aliyuncs.com";
        public const string cdn = "http://test.oss-cn-hangzhou.aliyuncs.com/";

        /// <summary>
        /// Shared by every method and created once, in the constructor, with a default
        /// ClientConfiguration.
        /// </summary>
        private OssClient ossClient;
        public ClientConfiguration ossConfig;

        /// <summary>
        /// Only getUrl uses this; other methods take a parameter of the same name, which hides this
        /// field inside them.
        /// </summary>
        public static string bucketName = "acjpg";

        /// <summary>  
        /// 单例  
        /// </summary>  
        /// <returns></returns>  
        public static AliyunOss Instance
        {
            get
            {
                return LazyHolder.Instance;
            }
        }

        /// <summary>
        /// Its static initializer runs once, on first use of Instance, so the client is built only
        /// when first needed.
        /// </summary>
        private static class LazyHolder
        {
            internal static readonly AliyunOss Instance = new AliyunOss();
        }

        private AliyunOss()
        {
            ossConfig = new ClientConfiguration();
            ossClient = new OssClient(endpoint, accessKeyId, accessKeySecret, ossConfig);
        }

        /// <summary>  
        /// 列出名称
        /// </summary>  
        /// <returns></returns>  
        public List<string> GetAllBucket()
        {
            // Returns the account's bucket names, or an empty list when there are none, never
            // null.
            try
            {
                // 列出所有存储空间
                var list = ossClient.ListBuckets();
                if (list != null && list.Count() > 0)
                {
                    return list.Select(e => e.Name).ToList();
                }
                else
                {
                    return new List<string>();
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// 创建存储空间。
        /// </summary>
        /// <param name="bucketName"></param>
        public void CreateBucket(string bucketName)
        {
            try
            {
                // An existing bucket is left alone, so a repeat call does nothing; the check and
                // the create are two separate requests.
                if (!ossClient.DoesBucketExist(bucketName))
                {
                    ossClient.CreateBucket(bucketName);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 删除存储空间。
        /// </summary>
        /// <param name="bucketName"></param>
        public void DeleteBucket(string bucketName)
        {
            try
            {
                ossClient.DeleteBucket(bucketName);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        public string PutObject(string bucketName, string key, string fileToUpload)
        {
            try
            {
                ObjectMetadata meta = new ObjectMetadata();
                // The metadata's expiration time is 1800 days after the local clock's current time
                // and goes with the upload.
                meta.ExpirationTime = DateTime.Now.AddDays(1800);
                var result = ossClient.PutObject(bucketName, key, fileToUpload, meta);
                // The ETag the service returns for the stored object is this method's result.
                return result.ETag;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 上传已流方式。
        /// </summary>
        public string PutObject(string bucketName, string key, byte[] binaryData)
        {
            try
            {
                // The array is uploaded as is, wrapped in a stream, with no metadata.
                MemoryStream stream = new MemoryStream(binaryData);
                var putObjectResult = ossClient.PutObject(bucketName, key, stream);
                return putObjectResult.ETag;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="bucketName"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public byte[] DownLoadObject(string bucketName, string key)
        {
            try
            {
                Aliyun.OSS.OssObject ossObject = ossClient.GetObject(bucketName, key);
                if (ossObject != null)
                {
                    using (Stream content = ossObject.Content)
                    {
                        // Sized from the content's Length, so the whole object is held in memory
                        // at once.
                        var bytes = new byte[content.Length];
                        int offset = 0, read;
                        // Read may return fewer bytes than asked for, so the loop reads until the
                        // buffer is full or the stream ends; if the stream ends early, the tail
                        // stays zero.
                        while (offset < bytes.Length && (read = content.Read(bytes, offset, bytes.Length - offset)) > 0)
                        {
                            offset += read;
                        }
                        content.Seek(0, SeekOrigin.Begin);
                        return bytes;
                    }
                }
                // Null only when the client returns no object.
                return null;
            }
            catch (Exception ex)
            {
                throw ex;
            }


        }

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="bucketName"></param>
        /// <param name="key"></param>
        public void DeleteObject(string bucketName, string key)
        {
            try
            {
                ossClient.DeleteObject(bucketName, key);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// 复制文件
        /// </summary>
        /// <param name="sourceBucket"></param>
        /// <param name="sourceObject"></param>
        /// <param name="targetBucket"></param>
        /// <param name="targetObject"></param>
        public void CopyObject(string sourceBucket, string sourceObject, string targetBucket, string targetObject)
        {
            try
            {
                // No new metadata is given, so the target keeps the source object's.
                var req = new CopyObjectRequest(sourceBucket, sourceObject, targetBucket, targetObject);
                // The result is unused; success means only that no exception was thrown.
                var result = ossClient.CopyObject(req);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }



        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="key"></param>
        /// <returns>[0] 访问URL  [1] 上传URL</returns>
        public string[] GetUploadFileOssUrl(string bucketName, string key)
        {
            // 生成上传文件的签名URL
            var generatePresignedUriRequest = new GeneratePresignedUriRequest(bucketName, key, SignHttpMethod.Put)
            {
                Expiration = DateTime.Now.AddMinutes(30),
                ContentType = "image/*",
            };
            // The content type is part of the signature, so the upload must send the same
            // Content-Type header within the 30 minutes.
            var uri = ossClient.GeneratePresignedUri(generatePresignedUriRequest);
            // [0] is the cdn prefix plus the object path with no query string; [1] is the full
            // signed URL used for uploading. The cdn prefix ends in a slash, the path starts with one.
            var accessURL = AliyunOss.cdn.TrimEnd('/') + uri.AbsolutePath;
            var uploadURL = uri.AbsoluteUri;
            return new string[] { accessURL, uploadURL };
        }

        public string getUrl(string key)
        {
            // The URL is signed for key in the static bucket and expires 100 days after the local
            // current time.
            DateTime expiration = DateTime.Now.AddDays(100);
            Uri uri = ossClient.GeneratePresignedUri(bucketName, key, expiration);
            if (uri != null)
            {
                var urlstr = uri.ToString();
                // Every plus sign becomes %2b, so a decoded query does not read it back as a
                // space; a signature part a+b becomes a%2bb.
                urlstr = urlstr.Replace("+", "%2b");
                return urlstr;
            }
            // Null only when the client returns no URI.
            return null;
        }

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="bucketName"></param>
        /// <param name="key"></param>
        public string GetDeleteFileOssUrl(string bucketName, string key)
        {
            var generatePresignedUriRequest = new GeneratePresignedUriRequest(bucketName, key, SignHttpMethod.Delete)
            {
                Expiration = DateTime.Now.AddMinutes(15),
                ContentType = "image/*",
            };
            var uri = ossClient.GeneratePresignedUri(generatePresignedUriRequest);
            // The whole signed URL, with the signature in its query string.
            return uri.AbsoluteUri;
        }
    }
}
