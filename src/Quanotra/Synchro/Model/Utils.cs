/*
 * Decides whether a path is on a network share and maps the answer to a MandateType: Shared for
 * network, Local otherwise. On Windows, a root starting with a backslash, as in a UNC path, or a
 * drive whose DriveType is Network counts as network. On any other OS, only a path starting with
 * "/Volumes/" does. Each decision is written to Trace.
 */
using Quanotra.Synchro.Utility.IO.Model;
using Obretec.Synchro.Model;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace Quanotra.Synchro.Model
{
    public class Utils
    {
        public static MandateType EvaluateMandateType(string filePath)
        {
            if (IsNetworkPath(filePath))
            {
                return MandateType.Shared;
            }
            else
            {
                return MandateType.Local;
            }
        }

        public static bool IsNetworkPath(string filePath)
        {
            if (filePath == null)
            {
                throw new Exception("Can't evaluate if network for no path");
            }

            // Used only for its root; a relative path is first resolved against the current
            // directory.
            var fileInfo = new System.IO.FileInfo(filePath);

            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                // For \\srv\share\a.fac the root is \\srv\share, which starts with a backslash.
                // For a drive-letter path the root looks like C:\ and the drive list is checked.
                string rootDrive = fileInfo.Directory.Root.ToString();
                if (rootDrive.StartsWith("\\"))
                {
                    Trace.WriteLine("----- SyncClient -> Path " + filePath + " is network on windows");
                    return true;
                }
                else
                {
                    DriveInfo[] drives = DriveInfo.GetDrives();
                    foreach (DriveInfo drive in drives)
                    {
                        // Root and drive names are compared ignoring case, and the drive type is
                        // compared by its enum name.
                        if (String.Equals(rootDrive, drive.RootDirectory.ToString(), StringComparison.OrdinalIgnoreCase))
                        {
                            if (String.Equals(drive.DriveType.ToString(), "Network", StringComparison.OrdinalIgnoreCase))
                            {
                                Trace.WriteLine("----- SyncClient -> Path " + filePath + " is network on windows");
                                return true;
                            }
                        }
                    }
                    Trace.WriteLine("----- SyncClient -> Path " + filePath + " is NOT network on windows");
                }
            }
            else
            {
                // The prefix check is case-sensitive and applies on Linux as well as macOS.
                if (filePath.StartsWith("/Volumes/"))
                {
                    Trace.WriteLine("----- SyncClient -> Path " + filePath + " is network on mac");
                    return true;
                }
                else
                {
                    Trace.WriteLine("----- SyncClient -> Path " + filePath + " is NOT network on mac");
                }
            }

            return false;
        }
    }
}
