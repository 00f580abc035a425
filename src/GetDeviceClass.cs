namespace Robot
{
    public class GetDeviceClass
    {
        private bool SelectingDevice = false;

        public bool GetDeviceRequest = false;

        public Microsoft.Xna.Framework.Storage.StorageDevice MainDevice;

        private System.TimeSpan devicetime = System.TimeSpan.Zero;

        private bool firsttry = false;

        private Microsoft.Xna.Framework.Graphics.Texture2D DeviceFlag;

        /// <summary>
        /// 0 means still requesting, 1 means the player chose no device, and 2 means a device was
        /// chosen.
        /// </summary>
        public byte GotDevice = 0;

        private Game1 parent;

        public GetDeviceClass(Microsoft.Xna.Framework.Content.ContentManager Content, string path, Game1 theparent)
        {

            DeviceFlag = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(path);
            parent = theparent;
        }

        public void Update(Microsoft.Xna.Framework.PlayerIndex curindex, Microsoft.Xna.Framework.GameTime time)
        {

            if ((GotDevice == 0))
            {
                if((GetDeviceRequest && !SelectingDevice))
                {
                    if ((firsttry == false))
                    {
                        devicetime = time.TotalGameTime;
                        firsttry = true;
                    }

                    // A signed-out player drops the device so the picker opens again.
                    if ((Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[curindex] == null))
                    {
                        if ((MainDevice != null))
                            MainDevice = null;
                    }

                    if (((MainDevice == null) || !(MainDevice.IsConnected)))
                    {
                        // Waits 100 ms of real time after the request before opening the picker.
                        // If the Guide is already showing, the timer restarts so the full wait
                        // applies again once it closes.
                        if ((((devicetime.TotalMilliseconds + 100) < time.TotalGameTime.TotalMilliseconds)))
                        {
                            if (Microsoft.Xna.Framework.GamerServices.Guide.IsVisible)
                                firsttry = false;
                            else
                            {

                                // Set before the async call so later updates don't open a second
                                // picker while this one is still pending.
                                SelectingDevice = true;
                                Microsoft.Xna.Framework.GamerServices.Guide.BeginShowStorageDeviceSelector(findstoragedevice, "getdevice");
                            }
                        }
                    }
                }
            }
            else
            {
                // An unplugged device restarts the whole request from state 0.
                if(GotDevice == 2 && !MainDevice.IsConnected)
                    getdevice(time,curindex);
            }
        }
        
        private void findstoragedevice(System.IAsyncResult result)
        {
            Microsoft.Xna.Framework.Storage.StorageDevice mainDevice = Microsoft.Xna.Framework.GamerServices.Guide.EndShowStorageDeviceSelector(result);
            MainDevice = mainDevice;
            SelectingDevice = false;
            // A null result means no device was picked, so the game runs without saving and the
            // warning image is drawn.
            if ((MainDevice == null))
            {
                GotDevice = 1;
                parent.DeviceOveride = true;
            }
            else
                GotDevice = 2;

        }

        public void getdevice(Microsoft.Xna.Framework.GameTime time, Microsoft.Xna.Framework.PlayerIndex curindex)
        {
            GetDeviceRequest = true;
            MainDevice = null;
            GotDevice = 0;
            firsttry = false;
        }

        public void Draw(ref Microsoft.Xna.Framework.Graphics.SpriteBatch sb)
        {
            if ((GotDevice == 1))
                sb.Draw(DeviceFlag, Microsoft.Xna.Framework.Vector2.Zero, Microsoft.Xna.Framework.Color.White);
        }
    }
}
