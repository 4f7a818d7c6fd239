/*
 * Event argument types: one carries a flag on whether to prompt for a storage device, the other a
 * selector response.
 */
using System;

namespace Puzzlez
{
    public class StorageDevicePromptEventArgs : EventArgs
    {
        public bool PromptForDevice
        {
            get;
            set;
        }
    }

    public class StorageDeviceEventArgs : EventArgs
    {
        public StorageDeviceSelectorEventResponse EventResponse
        {
            get;
            set;
        }
    }
}
