/*
 * A ConfigurationInfoLight with a connection, file signature, bucket status and hash, which passes
 * the connection's service URI to the base as Uri. Its properties hide the base ones of the same
 * name. Because it lists IConfigurationInfo again, interface calls read these properties rather
 * than the base nulls.
 */
using Obretec.Synchro.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;

namespace Quanotra.Synchro.Model
{
    public class TicketV1 : ConfigurationInfoLight, IConfigurationInfo
    {
        /// <summary>
        /// connection must not be null, because its ServiceUri is read in the base call.
        /// </summary>
        public TicketV1(
            ConnectionInfo connection,
            SharedInfo shared,
            string id,
            string name,
            string description,
            MandateType type = MandateType.Shared,
            string fileSignature = "crsync-6",
            BucketStatus status = BucketStatus.Enabled,
            string hash = null,
            DateTime lastSync = new DateTime()) :
            base(shared, id, name, description, type, connection.ServiceUri, lastSync)
        {
            Connection = connection;
            FileSignature = "crsync-6";
            Status = status;
            Hash = hash;
            LastSync = lastSync;
        }

        #region IConfigurationInfo

        public ConnectionInfo Connection { get; }

        public string FileSignature { get; }

        [JsonConverter(typeof(StringEnumConverter))]
        public BucketStatus Status { get; }

        public string Hash { get; }

        public DateTime LastSync { get; }


        #endregion
    }
}
