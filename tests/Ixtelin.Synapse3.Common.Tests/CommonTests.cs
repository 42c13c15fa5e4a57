/*
 * Checks the shared helpers. Converted devices compare by handle alone. The settings singleton
 * returns exactly what was stored on it. Log messages are appended in call order.
 */
namespace Ixtelin.Synapse3.Common.Tests
{
    using System;
    using System.IO;
    using Ixtelin.Synapse3.Common;
    using Ixtelin.Synapse3.Logging;
    using Ixtelin.Synapse3.Model;
    using Xunit;

    public class CommonTests
    {
        [Fact]
        public void ConvertDevice_MatchesDevicesByHandle()
        {
            var device = UtilityFunctions.ConvertDevice(new DeviceInfo { Name = "Mouse", Handle = 7 });

            // The names differ but both handles are 7; the result is equal because conversion
            // drops the name and the test relies on Device equality by handle.
            Assert.Equal(device, UtilityFunctions.ConvertDevice(new DeviceInfo { Name = "Other name", Handle = 7 }));
            // The same name with handle 8 gives a different device.
            Assert.NotEqual(device, UtilityFunctions.ConvertDevice(new DeviceInfo { Name = "Mouse", Handle = 8 }));
        }

        [Fact]
        public void ApplicationSetting_WhatTheHostSetsIsWhatTheControlReads()
        {
            var device = new DeviceInfo { Name = "Keyboard", Handle = 3 };
            ApplicationSetting.GetApplicationSettingInstance().CurrentDevice = device;

            Assert.Same(device, ApplicationSetting._instance.CurrentDevice);
            // Repeated calls keep returning the object held in _instance.
            Assert.Same(ApplicationSetting._instance, ApplicationSetting.GetApplicationSettingInstance());
        }

        [Fact]
        public void WriteLogs_AppendsMessagesInOrder()
        {
            // The Guid suffixes make each message unique, so lines left in the shared log file by
            // earlier runs cannot match.
            string first = "first " + Guid.NewGuid(), second = "second " + Guid.NewGuid();

            RzLogger.WriteLogs(first);
            RzLogger.WriteLogs(second);

            string log = File.ReadAllText(RzLogger.LogFile);
            // IndexOf finds the first occurrence, so this passes only if the first message is
            // present and comes before the second.
            Assert.True(log.IndexOf(first) >= 0 && log.IndexOf(first) < log.IndexOf(second));
        }
    }
}
