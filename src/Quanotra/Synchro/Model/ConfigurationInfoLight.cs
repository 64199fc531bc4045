/*
 * Minimal IConfigurationInfo carrying shared info, id, name, description, mandate type, URI and
 * last sync time, with Connection, FileSignature and Hash fixed to null. TicketV1 derives from it
 * and declares its own properties with those names, which hide these.
 */
using System;
using Obretec.Synchro.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Quanotra.Synchro.Model
{
    public class ConfigurationInfoLight : IConfigurationInfo
    {
        public ConfigurationInfoLight(
            SharedInfo shared,
            string id,
            string name,
            string description,
            MandateType type,
            string Uri,
            DateTime lastSync)
        {
            Shared = shared;
            Id = id;
            Name = name;
            Description = description;
            Type = type;
            // The parameter is also named Uri, so the property must be reached through this.
            this.Uri = Uri;
            LastSync = lastSync;
        }

        #region IConfigurationInfo

        public SharedInfo Shared { get; }

        public string Id { get; }

        public string Name { get; }

        public string Description { get; }

        /// <summary>
        /// Serialized as the enum member's name rather than its number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public MandateType Type { get; }

        public string Uri { get; }

        public DateTime LastSync { get; }

        public ConnectionInfo Connection { get; } = null;

        public string FileSignature { get; } = null;
        public string Hash { get; } = null;

        #endregion

        #region Methods

        /// <summary>
        /// Delegates to Shared, so a null Shared throws NullReferenceException here.
        /// </summary>
        public override string ToString()
        {
            return Shared.ToString();
        }

        #endregion
    }
}
