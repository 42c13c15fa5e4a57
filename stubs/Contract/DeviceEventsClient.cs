// Stand-in for the device service (Contract.Common): the events that the service reports to every client.
namespace Contract.Common
{
    using System;

    public class DeviceEventsClient
    {
        private static readonly DeviceEventsClient instance = new DeviceEventsClient();

        public event Action<Device, int> OnBrightnessChanged;

        public static DeviceEventsClient getInstance()
        {
            return instance;
        }

        internal void RaiseBrightnessChanged(Device device, int brightness)
        {
            OnBrightnessChanged?.Invoke(device, brightness);
        }
    }
}
