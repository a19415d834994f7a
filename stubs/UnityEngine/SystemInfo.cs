// Stand-in for Unity's UnityEngine.SystemInfo: facts about this machine, from .NET where it can tell.
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class SystemInfo
    {
        /// <summary>.NET cannot tell the hardware model.</summary>
        public static string deviceModel
        {
            get { return "PC"; }
        }

        public static string operatingSystem
        {
            get { return RuntimeInformation.OSDescription; }
        }

        /// <summary>In megabytes.</summary>
        public static int systemMemorySize
        {
            get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
        }

        public static int processorCount
        {
            get { return Environment.ProcessorCount; }
        }

        /// <summary>The same on every launch on this machine and user account.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                using (var temp_sha = SHA1.Create())
                {
                    var temp_hash = temp_sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                    return BitConverter.ToString(temp_hash).Replace("-", "").ToLowerInvariant();
                }
            }
        }

        public static int maxTextureSize
        {
            get { return 8192; }
        }
    }
}
