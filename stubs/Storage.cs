/*
 * Stand-in for Microsoft.Xna.Framework.Storage, the console's storage devices. A device is a folder:
 * the one that PUZZLEZ_STORAGE names, else a per-user data folder. A container is a folder inside it.
 */
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        string root;

        internal StorageDevice()
        {
            root = Environment.GetEnvironmentVariable("PUZZLEZ_STORAGE");
            if (string.IsNullOrEmpty(root))
                root = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Puzzlez");
            Directory.CreateDirectory(root);
        }

        /// <summary>
        /// The device stays connected while its folder is there.
        /// </summary>
        public bool IsConnected
        {
            get { return Directory.Exists(root); }
        }

        public StorageContainer OpenContainer(string titleName)
        {
            return new StorageContainer(System.IO.Path.Combine(root, titleName));
        }
    }

    public class StorageContainer : IDisposable
    {
        string path;

        internal StorageContainer(string path)
        {
            this.path = path;
            Directory.CreateDirectory(path);
        }

        public string Path
        {
            get { return path; }
        }

        public void Dispose()
        {
        }
    }
}
