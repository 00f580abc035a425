// Stand-in for XNA 3.1's Microsoft.Xna.Framework.Storage (a storage device, not rebuilt):
// one device over the file system, each container a real folder under the user's home in
// SavedGames/Robot/<container name>.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        public bool IsConnected
        {
            get { return Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile)); }
        }

        public StorageContainer OpenContainer(string titleName)
        {
            return new StorageContainer(titleName);
        }
    }

    public class StorageContainer : IDisposable
    {
        public static string TitleLocation
        {
            get { return AppContext.BaseDirectory; }
        }

        public string Path { get; private set; }

        internal StorageContainer(string name)
        {
            Path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "SavedGames", "Robot", name);
            Directory.CreateDirectory(Path);
        }

        public void Dispose()
        {
        }
    }
}
