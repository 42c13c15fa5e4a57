// Stand-in for the device service (Contract.LedBrightnessLib): the LED setting of one device.
namespace Contract.LedBrightnessLib
{
    using Contract.Common;

    public class LedBrightness
    {
        public Device Device { get; set; }
        public uint State { get; set; }
        public uint Brightness { get; set; }
        public Profile Profile { get; set; }
    }
}
