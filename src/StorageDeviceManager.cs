/*
 * Chooses the storage device that settings and high scores are saved on, and watches it. The
 * player named by PlayerToPrompt is asked through the Guide's device selector. Its answer comes
 * back on another thread, so Update raises the events on the game thread: DeviceSelected when a
 * device was chosen, DeviceSelectorCanceled when none was, and DeviceDisconnected when the chosen
 * one goes away. After the last two the handlers' EventResponse says whether to ask again.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;

namespace Puzzlez
{
    public class StorageDeviceManager : GameComponent
    {
        #region Fields and Properties

        StorageDevice device;
        PlayerIndex playerToPrompt = PlayerIndex.One;

        /// <summary>
        /// Set while the selector is open, so repeated prompts do nothing.
        /// </summary>
        bool promptPending = false;
        /// <summary>
        /// Set by the selector's callback; Update raises the matching event.
        /// </summary>
        bool selectorAnswered = false;

        /// <summary>
        /// The chosen device, or null until one is chosen.
        /// </summary>
        public StorageDevice Device
        {
            get { return device; }
        }

        public PlayerIndex PlayerToPrompt
        {
            get { return playerToPrompt; }
            set { playerToPrompt = value; }
        }

        #endregion

        #region Events

        public event EventHandler DeviceSelected;
        public event EventHandler<StorageDeviceEventArgs> DeviceSelectorCanceled;
        public event EventHandler<StorageDeviceEventArgs> DeviceDisconnected;

        #endregion

        public StorageDeviceManager(Game game)
            : base(game)
        {
        }

        /// <summary>
        /// Opens the device selector, unless it is open already or a device has been chosen.
        /// </summary>
        public void PromptForDevice()
        {
            if (promptPending || device != null)
                return;

            promptPending = true;
            Guide.BeginShowStorageDeviceSelector(playerToPrompt, SelectorClosed, null);
        }

        void SelectorClosed(IAsyncResult result)
        {
            device = Guide.EndShowStorageDeviceSelector(result);
            selectorAnswered = true;
        }

        public override void Update(GameTime gameTime)
        {
            if (selectorAnswered)
            {
                selectorAnswered = false;
                promptPending = false;

                if (device != null)
                {
                    if (DeviceSelected != null)
                        DeviceSelected(this, EventArgs.Empty);
                }
                else
                {
                    Respond(DeviceSelectorCanceled);
                }
            }
            else if (device != null && !device.IsConnected)
            {
                device = null;
                Respond(DeviceDisconnected);
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// Raises the event, and asks for a device again unless the handlers answered None.
        /// </summary>
        void Respond(EventHandler<StorageDeviceEventArgs> handler)
        {
            StorageDeviceEventArgs e = new StorageDeviceEventArgs();
            if (handler != null)
                handler(this, e);

            if (e.EventResponse != StorageDeviceSelectorEventResponse.None)
                PromptForDevice();
        }
    }
}
