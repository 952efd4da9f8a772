using System;
using System.Collections.Specialized;

using C4;
using CCServerProxies.Content;

namespace Connectivity.Library.Client.ContentCenter.Browse
{
    /// <summary>
    /// Content Center Configuration Library Info Class
    /// </summary>
    public class LibInfo
    {
        /// <summary>
        /// One library entry in the configuration dialog. ID is the key it is stored under in the
        /// dictionaries ConfUIClient builds.
        /// </summary>
        private string m_displayName = string.Empty;
        private string m_serverName = string.Empty;
        private string m_attachName = string.Empty;
        private string m_ID = string.Empty;
        public string FullPath = string.Empty;
        public ulong DbSize;
        public DateTime CreateDate;
        public string DbVersion;

        public string DisplayName
        {
            get
            {
                // A null or empty display name falls back to the attach name. A library with only
                // an attach name still shows a label.
                if (string.IsNullOrEmpty(m_displayName))
                    return m_attachName;
                return m_displayName;
            }
            set { m_displayName = value; }
        }
        public string ServerName { get { return m_serverName; } set { m_serverName = value; } }
        public string AttachName { get { return m_attachName; } set { m_attachName = value; } }
        public string ID { get { return m_ID; } set { m_ID = value; } }

        /// <summary>
        /// Whether or not the library is inherited from the worskpace/project
        /// </summary>
        private bool m_isInherited;
        public bool Inherited { get { return m_isInherited; } set { m_isInherited = value; } }

        /// <summary>
        /// Whether or not this library is available
        /// </summary>
        private bool m_isAvailable;
        public bool Available { get { return m_isAvailable; } set { m_isAvailable = value; } }

        /// <summary>
        /// Whether or not this library is configured
        /// </summary>
        private bool m_isConfigured;
        public bool Configured { get { return m_isConfigured; } set { m_isConfigured = value; } }

        public LibInfo(string displayName, string serverName, string attachName, string ID,
            bool inherited, bool available, bool configured, bool readOnly)
        {
            m_displayName = displayName;
            m_serverName = serverName;
            m_attachName = attachName;
            m_ID = ID;
            m_isInherited = inherited;
            m_isAvailable = available;
            m_isConfigured = configured;
            m_isReadOnly = readOnly;
        }

        /// <summary>
        /// Whether or not this library is ReadOnly
        /// </summary>
        private bool m_isReadOnly;
        public bool ReadOnly { get { return m_isReadOnly; } set { m_isReadOnly = value; } }

        /// <summary>
        /// Worked out from ID on every read and never cached.
        /// </summary>
        public bool Standard { get { return ManagedLibrary.GetIsStandard(m_ID); } }
    }

    /// <summary>
    /// Strongly typed collection of lib info objects.
    /// </summary>
    public class LibInfoCollection : System.Collections.CollectionBase
    {
        /// <summary>
        /// A lookup by ID kept beside the list by the On...Complete overrides, so every change
        /// that enters the list, including the inherited RemoveAt and Clear, reaches it. An
        /// insert overwrites any earlier entry with the same ID in this lookup while the list
        /// keeps both, so the string indexer returns the newer one; removing that one hands its
        /// place to the last one left with the ID.
        /// </summary>
        private HybridDictionary m_dictionary = new HybridDictionary();

        /// <summary>
        /// Indexer to get items within this collection using array index syntax.
        /// </summary>
        public LibInfo this[int index]
        {
            get
            {
                return ((LibInfo)(List[index]));
            }
            set
            {
                List[index] = value;
            }
        }

        public LibInfo this[string sLibraryID]
        {
            get
            {
                // Returns null for an ID that is not in the lookup.
                return (LibInfo)m_dictionary[sLibraryID];
            }
        }

        public int Add(LibInfo value)
        {
            return (List.Add(value));
        }


        public int IndexOf(LibInfo value)
        {
            return (List.IndexOf(value));
        }

        public void Insert(int index, LibInfo value)
        {
            List.Insert(index, value);
        }

        public void Remove(LibInfo value)
        {
            List.Remove(value);
        }

        public void RemoveAll()
        {
            List.Clear();
        }

        public bool Contains(LibInfo value)
        {
            // If value is not of type Library, this will return false.
            return (List.Contains(value));
        }

        protected override void OnInsert(int index, object value)
        {
            if (value.GetType() != typeof(LibInfo))
            {
                throw new ArgumentException("value must be of type Library.", "value");
            }
        }

        protected override void OnRemove(int index, object value)
        {
            if (value.GetType() != typeof(LibInfo))
            {
                throw new ArgumentException("value must be of type Library.", "value");
            }
        }

        protected override void OnSet(int index, object oldValue, object newValue)
        {
            if (newValue.GetType() != typeof(LibInfo))
            {
                throw new ArgumentException("newValue must be of type Library.", "newValue");
            }
        }

        protected override void OnValidate(object value)
        {
            if (value.GetType() != typeof(LibInfo))
                throw new ArgumentException("value must be of type Library.");
        }

        protected override void OnInsertComplete(int index, object value)
        {
            m_dictionary[((LibInfo)value).ID] = value;
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            string id = ((LibInfo)value).ID;
            if (m_dictionary[id] != value)
                return;
            m_dictionary.Remove(id);
            foreach (LibInfo info in List)
            {
                if (info.ID == id)
                    m_dictionary[id] = info;
            }
        }

        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            OnRemoveComplete(index, oldValue);
            OnInsertComplete(index, newValue);
        }

        protected override void OnClearComplete()
        {
            m_dictionary.Clear();
        }

    }
}
