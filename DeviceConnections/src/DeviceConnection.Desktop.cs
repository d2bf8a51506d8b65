namespace DeviceConnections
{
    /// <summary>The names the desktop's terminal-log screen lists a device by (its lookup of active devices).</summary>
    public abstract partial class DeviceConnection
    {
        /// <summary>Whether the device is in use (Enable).</summary>
        public bool active => Enable;

        /// <summary>The device's name as the screen shows it.</summary>
        public string description => Name;

        /// <summary>The device's number (the lookup's value).</summary>
        public int number { get; set; }
    }
}
