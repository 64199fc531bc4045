/*
 * Immutable description of a mandate: its connection, shared machine and user data, names, type,
 * file signature, status, last sync time and sequence number. With builds a changed copy and
 * ForResponseBuckets a reduced copy. Export turns the mandate into a Ticket.
 */
using System;
using Quanotra.Synchro.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Obretec.Synchro.Model
{
    public class MandateInfo
    {
        public MandateInfo
        (
            ConnectionInfo connection,
            SharedInfo shared,
            string id,
            string name,
            string description,
            [JsonConverter (typeof (StringEnumConverter))] MandateType type = MandateType.Local,
            string fileSignature = "crsync-7",
            BucketStatus status = BucketStatus.Enabled,
            DateTime lastSync = default (System.DateTime),
            long sequenceId = -1
        )
        {
            Connection = connection;
            Shared = shared;
            Id = id;
            Name = name;
            Description = description;
            Type = type;
            SequenceId = sequenceId;
            FileSignature = fileSignature;
            Status = status;
            LastSync = lastSync;
        }

        public ConnectionInfo Connection { get; }
        public SharedInfo Shared { get; }
        public string Id { get; }
        public string Name { get; }
        public string Description { get; }

        [JsonConverter (typeof (StringEnumConverter))]
        public MandateType Type { get; }
        public string FileSignature { get; }

        [JsonConverter (typeof (StringEnumConverter))]
        public BucketStatus Status { get; }

        public DateTime LastSync { get; }
        public long SequenceId { get; }
        /// <summary>
        /// Empty string when there is no connection.
        /// </summary>
        public string Uri => this.Connection == null ? "" : this.Connection.ServiceUri;

        /// <summary>
        /// Null arguments keep the current values, and a default lastSync keeps LastSync, so With
        /// cannot reset it. Shared is compared by reference, so an equal but distinct SharedInfo
        /// still produces a new instance. Id, Name, Description and FileSignature never change
        /// here.
        /// </summary>
        public MandateInfo With
        (
            SharedInfo shared = null,
            ConnectionInfo connection = null,
            BucketStatus? status = null,
            MandateType? type = null,
            DateTime lastSync = default,
            long? sequenceId = null
        )
        {
            var newShared = shared ?? Shared;
            var newConnection = connection ?? Connection;
            var newStatus = status ?? Status;
            var newType = type ?? Type;
            var newSequenceId = sequenceId ?? SequenceId;
            var newLastSync = LastSync;
            if (lastSync != default)
            {
                newLastSync = lastSync;
            }

            if
            (
                this.Shared == newShared
                && this.Connection == newConnection
                && Status == newStatus
                && Type == newType
                && SequenceId == newSequenceId
                && newLastSync.Equals (LastSync)
            )
            {
                return this;
            }
            else
            {
                return new MandateInfo (newConnection, newShared, Id, Name, Description, newType, FileSignature, newStatus, newLastSync, newSequenceId);
            }
        }

        public MandateInfo ForResponseBuckets()
        {
            // Keeps only the connection's ServiceUri, clears the file signature, sets the status
            // to Enabled and the sequence number to -1; a null Connection throws
            // NullReferenceException.
            return new MandateInfo ( new ConnectionInfo("", this.Connection.ServiceUri, null), this.Shared, this.Id, this.Name, this.Description, this.Type, "", BucketStatus.Enabled, this.LastSync, -1);
        }

        /// <summary>
        /// Builds a new instance on each access, with empty connection values, empty shared data
        /// and empty name and description.
        /// </summary>
        public static MandateInfo PeMandate => new MandateInfo (new ConnectionInfo ("", "", null), SharedInfo.Empty, PrivateKeys.GestionPEId, "", "");

        public override string ToString()
        {
            return Shared.ToString();
        }

        public Ticket Export()
        {
            // Carries the connection, identifiers, names and file signature; status, shared data,
            // last sync and sequence number are not exported.
            return new Ticket(this.Connection , this.Id, this.Name, this.Description, this.FileSignature, null);
        }
    }
}
