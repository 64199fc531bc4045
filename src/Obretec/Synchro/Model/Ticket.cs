/*
 * Holds an immutable sync ticket whose hashed form is derived by copying. ComputeHash builds a new
 * Ticket carrying the key that Md5HashGenerator.GenerateKey returns for the current instance,
 * while WithHash copies with a supplied hash.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Obretec.Synchro.Model
{
    public class Ticket
    {
        public Ticket
        (
            ConnectionInfo connection,
            string id,
            string name,
            string description,
            string fileSignature = "crsync-7",
            string hash = null
        )
        {
            Connection = connection;
            Id = id;
            Name = name;
            Description = description;
            FileSignature = fileSignature;
            Hash = hash;
            // Type and Shared are not parameters, so every instance, including copies from
            // ComputeHash and WithHash, starts as Shared with fresh empty lists.
            Type = MandateType.Shared;
            Shared = new SharedInfo(new List<MachineInfo>(), new List<string>());
        }

        public ConnectionInfo Connection { get; }

        public string Id { get; }

        public string Name { get; }

        public string Description { get; }

        public string FileSignature { get; }

        public string Hash { get; }

        /// <summary>
        /// Newtonsoft's StringEnumConverter writes the member name, such as "Shared", instead of
        /// the number 1.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public MandateType Type { get; }

        public SharedInfo Shared { get; }

        public Ticket ComputeHash()
        {
            var hash = Md5HashGenerator.GenerateKey(this);
            return new Ticket(Connection, Id, Name, Description, FileSignature, hash);
        }

        public Ticket WithHash(string hash)
        {
            return new Ticket(Connection, Id, Name, Description, FileSignature, hash);
        }
    }
}
