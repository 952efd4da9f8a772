/*
 * Every instance shares one static ResourceManager. A key that is not found gives null.
 */
using System.Resources;

namespace Connectivity.Library.Common.Resources
{
    /// <summary>
    /// The dialogs' strings and images, read from ResourceManagerUtil.resx.
    /// </summary>
    public class ResourceManagerUtil
    {
        /// <summary>
        /// The base name and assembly come from this type, so the embedded resources must carry its
        /// full name.
        /// </summary>
        private static readonly ResourceManager s_manager = new ResourceManager(typeof(ResourceManagerUtil));

        public string GetString(string key)
        {
            return s_manager.GetString(key);
        }

        public object GetObject(string key)
        {
            return s_manager.GetObject(key);
        }
    }
}
