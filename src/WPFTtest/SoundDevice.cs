using System;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.InteropServices;


namespace WPFTtest
{
    internal class SoundDevice    
    {
        // fields...
        DeviceTypes _type;
        Int32 _deviceID;
        UInt16 _leftVol, _rightVol;
        IntPtr _hwo = IntPtr.Zero;
        
        // constructor...
        public SoundDevice(DeviceTypes type)
        {
            _type = type;
        }

        // gets or sets the volume on this device...
        public UInt16 Volume
        {
            // Returns the left channel only; left 0x8000 with right 0xFFFF gives 0x8000. A failed
            // read returns 0.
            get
            {
                UInt16 left = 0, right = 0;
                this.GetVolume(ref left, ref right);
                return left;
            }

            // Writes the same level to both channels, from MIN_VOLUME to MAX_VOLUME.
            set
            {
                this.SetVolume(value, value);
            }
        }
        
        // mutes the audio device...

        public void Mute()
        {
            // Read into locals so a failed read saves nothing, and a second Mute, which reads the
            // zero levels the first one set, keeps the levels saved then for UnMute.
            UInt16 left = 0, right = 0;
            int result = this.GetVolume(ref left, ref right);
            // Silenced only when the current levels were read, so UnMute can restore them.
            if (result == NativeMethods.MMSYSERR_NOERROR)
            {
                if (left > 0 || right > 0)
                {
                    _leftVol = left;
                    _rightVol = right;
                }
                this.SetVolume(0, 0);
            }
        }

        // unmutes the audio device...
        public void UnMute()
        {
            // When both saved levels are zero the volume is left as it is. Once restored they are
            // cleared, so a later Mute of a silent device does not bring them back.
            if (_leftVol > 0 || _rightVol > 0)
            {
                this.SetVolume(_leftVol, _rightVol);
                _leftVol = 0;
                _rightVol = 0;
            }
        }
        
        // actually retrieves the current volume levels...
        int GetVolume(ref UInt16 volLeft, ref UInt16 volRight)
        {
            UInt32 vol = 0;
            // A _type outside the switch leaves this non-zero, so the call reports failure.
            Int32 result = 9999;

            switch (_type)
            {
                case DeviceTypes.Wave:
                    result = NativeMethods.waveOutGetVolume(_hwo, out vol);
                    break;
                case DeviceTypes.Aux:
                    result = NativeMethods.auxGetVolume(_deviceID, out vol);
                    break;
                case DeviceTypes.Midi:
                    result = NativeMethods.midiOutGetVolume(_hwo, out vol);
                    break;
            }

            // Low word is left, high word right: 0x4000FFFF gives left 0xFFFF, right 0x4000. On
            // failure the ref values are untouched.
            if (result == NativeMethods.MMSYSERR_NOERROR)
            {
                // the returned values are 2 bytes each...
                volLeft = (UInt16)(vol & 0x0000ffff);
                volRight = (UInt16)(vol >> 16);
                return NativeMethods.MMSYSERR_NOERROR;
            }
            else
            {
                return result;
            }
        }

        // actually sets the volume...
        int SetVolume(UInt16 volLeft, UInt16 volRight)
        {
            // Inverse of the unpacking: left 0xFFFF with right 0x8000 gives 0x8000FFFF.
            UInt32 vol = ((UInt32)volLeft & 0x0000ffff) | ((UInt32)volRight << 16);

            switch (_type)
            {
                case DeviceTypes.Wave:
                    return NativeMethods.waveOutSetVolume(_hwo, vol);
                case DeviceTypes.Aux:
                    return NativeMethods.auxSetVolume(_deviceID, vol);
                case DeviceTypes.Midi:
                    return NativeMethods.midiOutSetVolume(_hwo, vol);
                default:
                    // An unlisted type changes nothing yet reports success, unlike GetVolume.
                    return NativeMethods.MMSYSERR_NOERROR;
            }
        }
    }

    
    /// <summary>
    /// Each winmm call returns one of the codes below; 0 means success.
    /// </summary>
    public class NativeMethods
    {
        /// <summary>
        /// Range of one channel; the packed volume holds two of these.
        /// </summary>
        public const int MIN_VOLUME = 0x0;      // min. volume
        public const int MAX_VOLUME = 0xffff;   // max. volume
       

        // error codes returned by the low-level audio funcs...
        public const int MMSYSERR_NOERROR = 0;              // no error
        public const int MMSYSERR_BADDEVICEID = 2;          // device id out of range
        public const int MMSYSERR_INVALHANDLE = 5;          // invalid handle passed
        public const int MMSYSERR_NODRIVER = 6;             // no device driver present
        public const int MMSYSERR_NOMEM = 7;                // memory allocation error
        public const int MMSYSERR_NOTSUPPORTED = 8;         // function isn't supported
        public const int MMSYSERR_INVALPARAM = 11;          // invalid parameter passed



        //1. WAV audio device

        [DllImport("winmm.dll", EntryPoint = "waveOutGetVolume")]
        public static extern Int32 waveOutGetVolume(IntPtr hwo, out UInt32 dwVolume);

        [DllImport("winmm.dll", EntryPoint = "waveOutSetVolume")]
        public static extern Int32 waveOutSetVolume(IntPtr hwo, UInt32 dwVolume);

        //2. Auxiliary audio device

        [DllImport("winmm.dll", EntryPoint = "auxGetVolume")]
        public static extern Int32 auxGetVolume(Int32 uDeviceID, out UInt32 dwVolume);


        [DllImport("winmm.dll", EntryPoint = "auxSetVolume")]
        public static extern Int32 auxSetVolume(Int32 uDeviceID, UInt32 dwVolume);

        //3. midi audio device

        [DllImport("winmm.dll", EntryPoint = "midiOutGetVolume")]
        public static extern Int32 midiOutGetVolume(IntPtr hmo, out UInt32 dwVolume);


        [DllImport("winmm.dll", EntryPoint = "midiOutSetVolume")]
        public static extern Int32 midiOutSetVolume(IntPtr hmo, UInt32 dwVolume);

    }
    
}
