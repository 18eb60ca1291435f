/* Stand-in for the PC speaker that KERNEL32's Beep drives: each beep is a line on stderr. */
#include <stdio.h>

void Beep(int freq, int dur)
{
    fprintf(stderr, "beep %d %d\n", freq, dur);
}
