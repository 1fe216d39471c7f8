/*
 * Checks that a Wave-type SoundDevice's Volume getter returns exactly the value just assigned to
 * it.
 */
using WPFTtest;
using Xunit;

namespace WPFTtest.Tests
{
    public class SoundDeviceTests
    {
        [Fact]
        public void VolumeSetIsReadBack()
        {
            SoundDevice Speaker = new SoundDevice(DeviceTypes.Wave);

            Speaker.Volume = 0x1234;

            Assert.Equal(0x1234, Speaker.Volume);
        }
    }
}
