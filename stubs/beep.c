/*
 * Stand-in for the speaker: a small shared library exporting Windows' Beep, so that
 * SpcfBeepHandlerImpl's DllImport("kernel32.dll") finds it on Linux. It beeps nothing: it writes
 * "Beep <freq> Hz <duration> ms" on standard error and returns 1, as Beep does on success.
 * The test project builds it into its output folder as kernel32.dll.so.
 */
#include <stdio.h>

int Beep(int freq, int duration)
{
    fprintf(stderr, "Beep %d Hz %d ms\n", freq, duration);
    return 1;
}
