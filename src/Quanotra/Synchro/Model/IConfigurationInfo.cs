/*
 * Read-only configuration view whose members match Ticket's properties, with Uri and LastSync
 * added.
 */
using System;
using Obretec.Synchro.Model;

namespace Quanotra.Synchro.Model
{
    public interface IConfigurationInfo
    {
        SharedInfo Shared { get; }
        string Id { get; }
        string Name { get; }
        string Description { get; }
        MandateType Type { get; }
        string Uri { get; }
        DateTime LastSync { get; }
        ConnectionInfo Connection { get; }
        string FileSignature { get; }
        string Hash { get; }
    }
}
