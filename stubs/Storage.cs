// Stand-in for the console's Microsoft.Xna.Framework.Storage, which MonoGame does not have: the
// storage device is a folder "CardArcade6" in the user's local application data, and a container
// is a folder of that name inside it.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        public bool IsConnected { get { return true; } }

        public StorageContainer OpenContainer(string titleName)
        {
            string folder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "CardArcade6", titleName);
            Directory.CreateDirectory(folder);
            return new StorageContainer(folder);
        }
    }

    public class StorageContainer : IDisposable
    {
        internal StorageContainer(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }

        public void Dispose()
        {
        }
    }
}
