/*
 * Holds a bucket id, a service URI and an optional Base64 key, all read-only once constructed.
 * GenerateKey returns a new instance with a fresh random key and leaves the current one unchanged.
 */
namespace Obretec.Synchro.Model
{
    using System;
    using System.Security.Cryptography;

    public class ConnectionInfo
    {
        public ConnectionInfo(string bucketId, string serviceUri, string cryptoKey = null)
        {
            BucketId = bucketId;
            CryptoKey = cryptoKey;
            ServiceUri = serviceUri;
        }

        public string BucketId { get; }

        public string CryptoKey { get; }

        public string ServiceUri { get; }
        
        public ConnectionInfo GenerateKey()
        {
            // 32 bytes from the cryptographic generator encode to a 44-character Base64 string.
            var rng = RandomNumberGenerator.Create();
            var key = new byte[32];
            rng.GetBytes(key);
            string cryptokey = Convert.ToBase64String(key);

            return new ConnectionInfo(BucketId, ServiceUri, cryptokey);
        }

    }
}
