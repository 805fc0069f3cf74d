// Stand-in for System.Management (WMI) on machines without Windows: Mono's assembly throws
// NotImplementedException. It holds only the members Quavaza calls and answers the one query it
// makes, "select * from Win32_LogicalDisk", from System.IO.DriveInfo.
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class SelectQuery
    {
        public string QueryString;
        public string ClassName;

        public SelectQuery(string queryString)
        {
            QueryString = queryString;
            // "select * from Win32_LogicalDisk": the class is the word after "from".
            string[] words = queryString.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int i = Array.FindIndex(words, w => w.Equals("from", StringComparison.OrdinalIgnoreCase));
            ClassName = i >= 0 && i + 1 < words.Length ? words[i + 1] : "";
        }
    }

    public class ManagementObjectSearcher
    {
        private readonly SelectQuery mQuery;

        public ManagementObjectSearcher(SelectQuery query)
        {
            mQuery = query;
        }

        public ManagementObjectCollection Get()
        {
            if (!mQuery.ClassName.Equals("Win32_LogicalDisk", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("Only Win32_LogicalDisk is answered here: " + mQuery.QueryString);
            List<ManagementObject> list = new List<ManagementObject>();
            foreach (DriveInfo d in DriveInfo.GetDrives())
                list.Add(new ManagementObject(d));
            return new ManagementObjectCollection(list);
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> mItems;

        internal ManagementObjectCollection(List<ManagementObject> items)
        {
            mItems = items;
        }

        public int Count { get { return mItems.Count; } }

        public IEnumerator GetEnumerator()
        {
            return mItems.GetEnumerator();
        }
    }

    public class ManagementObject
    {
        private readonly DriveInfo mDrive;
        private readonly Dictionary<string, object> mProperties = new Dictionary<string, object>();

        internal ManagementObject(DriveInfo drive)
        {
            mDrive = drive;
            Get();
        }

        /// <summary>Reads the drive's properties anew, as WMI does when an object is bound.</summary>
        public void Get()
        {
            mProperties.Clear();
            // Windows names a drive "C:": the root without its trailing separator.
            mProperties["Name"] = mDrive.Name.TrimEnd(Path.DirectorySeparatorChar);
            // Win32_LogicalDisk.DriveType uses the numbers of System.IO.DriveType.
            mProperties["DriveType"] = (uint)mDrive.DriveType;
            mProperties["Description"] = Describe(mDrive.DriveType);
            uint mediaType = 0;
            if (mDrive.DriveType == DriveType.Fixed) mediaType = 12;
            if (mDrive.DriveType == DriveType.Removable) mediaType = 11;
            mProperties["MediaType"] = mediaType;
            if (!mDrive.IsReady) return;
            mProperties["VolumeName"] = mDrive.VolumeLabel;
            mProperties["Size"] = (ulong)mDrive.TotalSize;
            mProperties["FreeSpace"] = (ulong)mDrive.TotalFreeSpace;
        }

        /// <summary>A property's value, or null when the drive does not give it.</summary>
        public object this[string propertyName]
        {
            get
            {
                object value;
                return mProperties.TryGetValue(propertyName, out value) ? value : null;
            }
        }

        private static string Describe(DriveType type)
        {
            switch (type)
            {
                case DriveType.Removable: return "Removable Disk";
                case DriveType.Fixed: return "Local Fixed Disk";
                case DriveType.Network: return "Network Connection";
                case DriveType.CDRom: return "CD-ROM Disc";
                case DriveType.Ram: return "RAM Disk";
                default: return "Unknown";
            }
        }
    }
}
