// Replacement for the EasyStorage library (storage-device selection and save files), which no
// registry serves. On a PC there is one device: a folder named after the container under the
// user's local application data. Files are real files in that folder.
using System;
using System.IO;
using Microsoft.Xna.Framework;

namespace EasyStorage
{
    public enum SaveDeviceEventResponse
    {
        Nothing,
        Force,
    }

    public class SaveDeviceEventArgs : EventArgs
    {
        public SaveDeviceEventResponse Response { get; set; }
        public PlayerIndex? PlayerToPrompt { get; set; }
    }

    public interface ISaveDevice
    {
        bool FileExists(string fileName);
        bool Load(string fileName, Action<Stream> loadAction);
        bool Save(string fileName, Action<Stream> saveAction);
        void Delete(string fileName);
    }

    public class SharedSaveDevice : GameComponent, ISaveDevice
    {
        private readonly string containerName;
        private string folder;
        private bool prompted;

        public event EventHandler<EventArgs> DeviceSelected;
        // The one device can be neither cancelled nor disconnected, so these are never raised.
        public event EventHandler<SaveDeviceEventArgs> DeviceSelectorCanceled;
        public event EventHandler<SaveDeviceEventArgs> DeviceDisconnected;

        public SharedSaveDevice(string containerName)
            : base(null)
        {
            this.containerName = containerName;
        }

        /// <summary>
        /// Selects the one device; DeviceSelected is raised on the next Update.
        /// </summary>
        public void PromptForDevice()
        {
            prompted = true;
        }

        public override void Update(GameTime gameTime)
        {
            if (prompted)
            {
                prompted = false;
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), containerName);
                Directory.CreateDirectory(folder);
                DeviceSelected?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool FileExists(string fileName)
        {
            return folder != null && File.Exists(Path.Combine(folder, fileName));
        }

        public bool Load(string fileName, Action<Stream> loadAction)
        {
            if (folder == null)
                return false;
            using (FileStream stream = File.OpenRead(Path.Combine(folder, fileName)))
                loadAction(stream);
            return true;
        }

        public bool Save(string fileName, Action<Stream> saveAction)
        {
            if (folder == null)
                return false;
            using (FileStream stream = File.Create(Path.Combine(folder, fileName)))
                saveAction(stream);
            return true;
        }

        public void Delete(string fileName)
        {
            if (folder != null)
                File.Delete(Path.Combine(folder, fileName));
        }
    }
}
