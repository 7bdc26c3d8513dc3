/* Stand-in for the coredll.dll clock, time zone and touch calibration calls of the device settings
 * screens. This machine's own clock and time zone are not changed: a request that a Windows CE
 * device would accept is accepted, and touch calibration has no touch screen to calibrate. */
#include <stdint.h>

typedef struct { uint16_t wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds; } SYSTEMTIME;

int SetLocalTime(const SYSTEMTIME *st)
{
    return st != 0 && st->wYear >= 1601 && st->wMonth >= 1 && st->wMonth <= 12 && st->wDay >= 1 && st->wDay <= 31
        && st->wHour < 24 && st->wMinute < 60 && st->wSecond < 60;
}

int SetTimeZoneInformation(const void *tzi) { return tzi != 0; }

int TouchCalibrate(void) { return 1; }
