/*
 * Plain data holder naming a device and carrying its numeric handle.
 */
namespace Ixtelin.Synapse3.Model
{
    public class DeviceInfo
    {
        public string Name { get; set; }
        public uint Handle { get; set; }
    }
}
