// Stand-in for the device service (Contract.Common): a device, known by its handle.
namespace Contract.Common
{
    public class Device
    {
        public uint Handle { get; set; }

        public override bool Equals(object obj)
        {
            return obj is Device other && other.Handle == Handle;
        }

        public override int GetHashCode()
        {
            return Handle.GetHashCode();
        }
    }
}
