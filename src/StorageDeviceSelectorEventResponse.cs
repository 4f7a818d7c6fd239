/*
 * Three possible responses to storage-device selection: none, prompt or force.
 */
namespace Puzzlez
{
    public enum StorageDeviceSelectorEventResponse
    {
        None,
        Prompt,
        Force
    }
}
