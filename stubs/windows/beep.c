/* Stand-in for kernel32's Beep, which sounds the PC speaker (a device): it says the beep on
   standard error instead. Built and preloaded (LD_PRELOAD) by stubs/windows/install and ../../run. */
#include <stdio.h>

int Beep(int freq, int duration)
{
    fprintf(stderr, "Beep: %d Hz, %d ms\n", freq, duration);
    return 1;
}
