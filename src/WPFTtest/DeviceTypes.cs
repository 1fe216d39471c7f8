/*
 * Selects which winmm volume functions SoundDevice calls: wave, auxiliary or MIDI.
 */
namespace WPFTtest 
{
    public enum DeviceTypes { Wave, Aux, Midi };
}
