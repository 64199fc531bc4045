/*
 * Tests MandateInfo copying, the reduced form made for response buckets, the fixed PE mandate, the
 * hash of an exported ticket, and key generation on ConnectionInfo.
 */
using System;
using Obretec.Synchro.Model;
using Xunit;

namespace Synchro.Model.Tests
{
    public class MandateInfoTests
    {
        /// <summary>
        /// Disabled and 12 differ from the Enabled and -1 that ForResponseBuckets sets, so that
        /// test sees both values change.
        /// </summary>
        private static MandateInfo Mandate(string name = "Compta")
        {
            return new MandateInfo(new ConnectionInfo("bucket", "https://sync.example", "key"), SharedInfo.Empty, "id-1", name, "desc", MandateType.Shared, status: BucketStatus.Disabled, sequenceId: 12);
        }

        [Fact]
        public void WithReturnsSameInstanceWhenNothingChanges()
        {
            MandateInfo mandate = Mandate();
            // Passing values equal to the current ones returns the same reference, and any changed
            // value gives a new instance.
            Assert.Same(mandate, mandate.With(status: BucketStatus.Disabled, sequenceId: 12));
            MandateInfo changed = mandate.With(status: BucketStatus.Enabled);
            Assert.NotSame(mandate, changed);
            Assert.Equal(BucketStatus.Enabled, changed.Status);
        }

        [Fact]
        public void ForResponseBucketsAndPeMandate()
        {
            MandateInfo response = Mandate().ForResponseBuckets();
            Assert.Equal("", response.Connection.BucketId);
            Assert.Equal("https://sync.example", response.Uri);
            Assert.Null(response.Connection.CryptoKey);
            Assert.Equal("", response.FileSignature);
            Assert.Equal(BucketStatus.Enabled, response.Status);
            Assert.Equal(-1, response.SequenceId);
            // The response form clears the bucket id, key and file signature and forces Enabled
            // with sequence -1. It keeps the URI and the id.
            Assert.Equal("id-1", response.Id);

            Assert.Equal("@GestionPE", MandateInfo.PeMandate.Id);
        }

        [Fact]
        public void ExportedTicketHash()
        {
            string hash = Mandate().Export().ComputeHash().Hash;

            // The hash is 32 uppercase hex digits. It is the same for equal mandates and differs
            // once the name changes.
            Assert.Matches("^[0-9A-F]{32}$", hash);
            Assert.Equal(hash, Mandate().Export().ComputeHash().Hash);
            Assert.NotEqual(hash, Mandate("Other").Export().ComputeHash().Hash);
        }

        [Fact]
        public void GenerateKeyGivesACopyWithA32ByteKey()
        {
            var connection = new ConnectionInfo("bucket", "https://sync.example", "old");

            ConnectionInfo keyed = connection.GenerateKey();

            // The new key decodes from Base64 to 32 bytes. The bucket id is kept, and the original
            // connection still holds its old key.
            Assert.Equal(32, Convert.FromBase64String(keyed.CryptoKey).Length);
            Assert.Equal("bucket", keyed.BucketId);
            Assert.Equal("old", connection.CryptoKey);
        }
    }
}
