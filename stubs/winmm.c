/*
 * Stand-in for winmm.dll, Windows' audio device API, which does not exist on Linux. It holds only
 * the two calls that SoundDevice makes for DeviceTypes.Wave, and acts as one wave device: it keeps
 * the packed volume last set (low word left, high word right) and hands it back. The test project
 * builds it as libwinmm.so, the name under which Mono finds winmm.dll. It plays no sound.
 */
#include <stdint.h>

#define MMSYSERR_NOERROR 0

static uint32_t wave_volume = 0xFFFFFFFF;

int32_t waveOutGetVolume(void *hwo, uint32_t *volume)
{
    *volume = wave_volume;
    return MMSYSERR_NOERROR;
}

int32_t waveOutSetVolume(void *hwo, uint32_t volume)
{
    wave_volume = volume;
    return MMSYSERR_NOERROR;
}
