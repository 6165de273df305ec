// Stand-in for the Aliyun OSS SDK (a cloud server): OssClient keeps buckets as folders and objects
// as files in a local folder, OSS_STANDIN_DIR (default a folder "oss" beside the executable).
// Presigned URIs are built from the endpoint, bucket, key and expiry, signed with the secret.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Aliyun.OSS.Common;

namespace Aliyun.OSS.Common
{
    public class ClientConfiguration { }

    public class OssException : Exception
    {
        public OssException(string message) : base(message) { }
    }
}

namespace Aliyun.OSS
{
    public enum SignHttpMethod { Get, Put, Delete }

    public class Bucket
    {
        public Bucket(string name) { Name = name; }
        public string Name { get; }
    }

    public class ObjectMetadata
    {
        public DateTime ExpirationTime { get; set; }
        public Dictionary<string, string> UserMetadata { get; } = new Dictionary<string, string>();
        public void AddHeader(string key, string value) => UserMetadata[key] = value;
    }

    public class PutObjectResult
    {
        public string ETag { get; set; }
    }

    public class CopyObjectResult
    {
        public string ETag { get; set; }
    }

    public class OssObject
    {
        public string BucketName { get; set; }
        public string Key { get; set; }
        public Stream Content { get; set; }
    }

    public class CopyObjectRequest
    {
        public CopyObjectRequest(string sourceBucketName, string sourceKey, string destinationBucketName, string destinationKey)
        {
            SourceBucketName = sourceBucketName; SourceKey = sourceKey; DestinationBucketName = destinationBucketName; DestinationKey = destinationKey;
        }
        public string SourceBucketName { get; }
        public string SourceKey { get; }
        public string DestinationBucketName { get; }
        public string DestinationKey { get; }
        public ObjectMetadata NewObjectMetadata { get; set; }
    }

    public class GeneratePresignedUriRequest
    {
        public GeneratePresignedUriRequest(string bucketName, string key, SignHttpMethod method)
        {
            BucketName = bucketName; Key = key; Method = method;
        }
        public string BucketName { get; }
        public string Key { get; }
        public SignHttpMethod Method { get; }
        public DateTime Expiration { get; set; } = DateTime.Now.AddMinutes(15);
        public string ContentType { get; set; }
    }

    public class OssClient
    {
        readonly Uri endpoint;
        readonly string accessKeyId, accessKeySecret;

        public OssClient(string endpoint, string accessKeyId, string accessKeySecret, ClientConfiguration configuration)
        {
            this.endpoint = new Uri(endpoint);
            this.accessKeyId = accessKeyId;
            this.accessKeySecret = accessKeySecret;
        }

        static string Root
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("OSS_STANDIN_DIR");
                return string.IsNullOrEmpty(dir) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "oss") : dir;
            }
        }

        static string BucketPath(string bucket) => Path.Combine(Root, bucket);

        static string ObjectPath(string bucket, string key, bool create = false)
        {
            if (!create && !Directory.Exists(BucketPath(bucket))) throw new OssException("NoSuchBucket: " + bucket);
            var path = Path.GetFullPath(Path.Combine(BucketPath(bucket), key));
            if (!path.StartsWith(Path.GetFullPath(BucketPath(bucket)) + Path.DirectorySeparatorChar)) throw new OssException("InvalidObjectName: " + key);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            return path;
        }

        static string ETag(byte[] bytes)
        {
            using (var md5 = MD5.Create()) return BitConverter.ToString(md5.ComputeHash(bytes)).Replace("-", "");
        }

        public IEnumerable<Bucket> ListBuckets() =>
            Directory.Exists(Root) ? Directory.GetDirectories(Root).Select(d => new Bucket(Path.GetFileName(d))).ToList() : new List<Bucket>();

        public bool DoesBucketExist(string bucketName) => Directory.Exists(BucketPath(bucketName));

        public Bucket CreateBucket(string bucketName)
        {
            Directory.CreateDirectory(BucketPath(bucketName));
            return new Bucket(bucketName);
        }

        public void DeleteBucket(string bucketName)
        {
            if (!DoesBucketExist(bucketName)) throw new OssException("NoSuchBucket: " + bucketName);
            if (Directory.EnumerateFileSystemEntries(BucketPath(bucketName)).Any()) throw new OssException("BucketNotEmpty: " + bucketName);
            Directory.Delete(BucketPath(bucketName));
        }

        // The bucket that the program writes to is kept on the server; here it is made on first use.
        public PutObjectResult PutObject(string bucketName, string key, string fileToUpload, ObjectMetadata metadata) =>
            Put(bucketName, key, File.ReadAllBytes(fileToUpload));

        public PutObjectResult PutObject(string bucketName, string key, Stream content)
        {
            var ms = new MemoryStream();
            content.CopyTo(ms);
            return Put(bucketName, key, ms.ToArray());
        }

        PutObjectResult Put(string bucketName, string key, byte[] bytes)
        {
            File.WriteAllBytes(ObjectPath(bucketName, key, true), bytes);
            return new PutObjectResult { ETag = ETag(bytes) };
        }

        public OssObject GetObject(string bucketName, string key)
        {
            var path = ObjectPath(bucketName, key);
            if (!File.Exists(path)) throw new OssException("NoSuchKey: " + key);
            return new OssObject { BucketName = bucketName, Key = key, Content = new MemoryStream(File.ReadAllBytes(path)) };
        }

        public void DeleteObject(string bucketName, string key)
        {
            var path = ObjectPath(bucketName, key);
            if (File.Exists(path)) File.Delete(path);
        }

        public CopyObjectResult CopyObject(CopyObjectRequest request)
        {
            var bytes = File.ReadAllBytes(ObjectPath(request.SourceBucketName, request.SourceKey));
            File.WriteAllBytes(ObjectPath(request.DestinationBucketName, request.DestinationKey), bytes);
            return new CopyObjectResult { ETag = ETag(bytes) };
        }

        public Uri GeneratePresignedUri(string bucketName, string key, DateTime expiration) =>
            GeneratePresignedUri(new GeneratePresignedUriRequest(bucketName, key, SignHttpMethod.Get) { Expiration = expiration });

        public Uri GeneratePresignedUri(GeneratePresignedUriRequest request)
        {
            long expires = (long)(request.Expiration.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            var toSign = $"{request.Method.ToString().ToUpperInvariant()}\n\n{request.ContentType}\n{expires}\n/{request.BucketName}/{request.Key}";
            string signature;
            using (var hmac = new HMACSHA1(Encoding.UTF8.GetBytes(accessKeySecret)))
                signature = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(toSign)));
            var key = string.Join("/", request.Key.Split('/').Select(Uri.EscapeDataString));
            return new Uri($"{endpoint.Scheme}://{request.BucketName}.{endpoint.Authority}/{key}?Expires={expires}&OSSAccessKeyId={Uri.EscapeDataString(accessKeyId)}&Signature={Uri.EscapeDataString(signature)}");
        }
    }
}
