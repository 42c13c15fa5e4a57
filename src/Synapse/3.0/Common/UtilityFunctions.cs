/*
 * Converts the application's DeviceInfo into the service's Device by copying only the handle, so
 * the name is dropped.
 */
namespace Ixtelin.Synapse3.Common
{
    using Contract.Common;
    using Ixtelin.Synapse3.Model;

    public static class UtilityFunctions
    {
        public static Device ConvertDevice(DeviceInfo objDevice)
        {
            return new Device { Handle = objDevice.Handle };
        }
    }
}
