namespace QueueConsumer
{
    /// <summary>
    /// Event Handler for all volumes volume on Mixer.
    /// </summary>
    /// <param name="aMask">bit-mask indicating channels.</param>
    public delegate void DeviceVolumeAction(int aMask);
}
