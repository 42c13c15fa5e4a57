// Stand-in for the device service (Contract.LedBrightnessLib): the devices' LED settings, held in memory.
namespace Contract.LedBrightnessLib
{
    using System.Collections.Concurrent;
    using System.Threading.Tasks;
    using Contract.Common;

    public class LedBrightnessClient
    {
        private static readonly ConcurrentDictionary<uint, LedBrightness> devices = new ConcurrentDictionary<uint, LedBrightness>();

        public Task<LedBrightness> GetByDeviceHandle(uint handle)
        {
            return Task.FromResult(devices.GetOrAdd(handle, h => new LedBrightness { Device = new Device { Handle = h } }));
        }

        public void Set(LedBrightness ledBrightness)
        {
            devices[ledBrightness.Device.Handle] = ledBrightness;
            DeviceEventsClient.getInstance().RaiseBrightnessChanged(ledBrightness.Device, (int)ledBrightness.Brightness);
        }
    }
}
