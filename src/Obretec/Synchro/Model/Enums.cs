/*
 * Enumerations for attach, bucket, file, mandate and processor states, plus an interface for an
 * asynchronous machine-id lookup. FileStatus.Done is implicitly zero, the default of an unset
 * field.
 */
using System;
using System.Threading.Tasks;

namespace Obretec.Synchro.Model
{
    public enum AttachState
    {
        Attached,
        Detached,
        Removed,
        RemoteDetached
    }

    public enum BucketStatus
    {
        Enabled,
        Unavailable,
        Disabled,
        Unaccessible,
        Inactive
    }

    public enum FileStatus
    {
        Done,
        Pending = 2,
        Unknown = 4
    }

    public interface IMachineReader
    {
        Task<Guid> GetMachineId();
    }

    public enum MandateType
    {
        /// <summary>
        /// There is no zero member, so default(MandateType) matches no named value.
        /// </summary>
        Shared = 1,
        Local = 2
    }

    public enum ProcessorType
    {
        /// <summary>
        /// Each value is a distinct power of two, so values can be OR-combined without overlapping.
        /// </summary>
        Cre = 1,
        Salx = 2,
        Fac = 4,
        Mch = 8,
        Crb = 16,
        CreNmc = 32,
        Crx = 64
    }
}
