/*
 * Runs storage-device selection for one player as a state machine held in GotDevice: 0 while
 * searching, 1 when the selector returned no device, 2 when a device was chosen. Once a request is
 * raised, Update opens the Guide's storage selector asynchronously, and findstoragedevice records
 * its result. If a chosen device later disconnects, getdevice starts the search again, and Draw
 * shows the flag texture only in state 1.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;

namespace Robot
{
    public class GetDeviceClass
    {
        /// <summary>
        /// True from opening the selector until its callback runs, so Update never opens a second
        /// selector meanwhile.
        /// </summary>
        private bool SelectingDevice = false;

        public bool GetDeviceRequest = false;

        public StorageDevice MainDevice;

        /// <summary>
        /// Time of the first attempt; the selector opens only once more than 100 ms have passed
        /// since it, e.g. first try at 5000 ms opens after 5100 ms.
        /// </summary>
        private TimeSpan devicetime = TimeSpan.Zero;

        private bool firsttry = false;

        private Texture2D DeviceFlag;

        public byte GotDevice = 0;

        private Game1 parent;

        public GetDeviceClass(ContentManager Content, string path, Game1 theparent)
        {

            DeviceFlag = Content.Load<Texture2D>(path);
            parent = theparent;
        }

        public void Update(PlayerIndex curindex, GameTime time)
        {

            if (GotDevice == 0)
            {
                if(GetDeviceRequest && !SelectingDevice)
                {
                    if (firsttry == false)
                    {
                        devicetime = time.TotalGameTime;
                        firsttry = true;
                    }

                    // With no gamer signed in on this index, the held device is dropped so a new
                    // one must be chosen.
                    if (Gamer.SignedInGamers[curindex] == null)
                    {
                        if (MainDevice != null)
                            MainDevice = null;
                    }

                    if (MainDevice == null || !MainDevice.IsConnected)
                    {
                        if (devicetime.TotalMilliseconds + 100 < time.TotalGameTime.TotalMilliseconds)
                        {
                            // Clearing firsttry restarts the 100 ms wait on the next Update while
                            // the Guide is busy.
                            if (Guide.IsVisible)
                                firsttry = false;
                            else
                            {

                                SelectingDevice = true;
                                Guide.BeginShowStorageDeviceSelector(findstoragedevice, "getdevice");
                            }
                        }
                    }
                }
            }
            else
            {
                // A chosen device that has since disconnected sends the state back to 0 and starts
                // a new search.
                if(GotDevice == 2 && !MainDevice.IsConnected)
                    getdevice(time,curindex);
            }
        }
        
        private void findstoragedevice(IAsyncResult result)
        {
            MainDevice = Guide.EndShowStorageDeviceSelector(result);
            SelectingDevice = false;
            if (MainDevice == null)
            {
                GotDevice = 1;
                parent.DeviceOveride = true;
            }
            else
                GotDevice = 2;

        }

        /// <summary>
        /// Raises the request and clears the device and state so Update starts selection over.
        /// </summary>
        public void getdevice(GameTime time, PlayerIndex curindex)
        {
            GetDeviceRequest = true;
            MainDevice = null;
            GotDevice = 0;
            firsttry = false;
        }

        public void Draw(ref SpriteBatch sb)
        {
            // Only a selection that ended without a device shows the flag.
            if (GotDevice == 1)
                sb.Draw(DeviceFlag, Vector2.Zero, Color.White);
        }
    }
}
