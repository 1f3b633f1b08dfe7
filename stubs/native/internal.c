/* Stand-in for the iOS native side (__Internal): prints what it is called with and keeps the
   last call where lastNativeCall() gives it back. */
#include <stdio.h>

static char last[1024];

static void record(const char *name, const char *a, const char *b)
{
    snprintf(last, sizeof last, "%s(%s%s%s)", name, a, b[0] ? ", " : "", b);
    printf("[ios] %s\n", last);
    fflush(stdout);
}

void nativeShare(const char *context, const char *url) { record("nativeShare", context, url); }
void feedBack(void) { record("feedBack", "", ""); }
void moreGame(const char *developerName) { record("moreGame", developerName, ""); }
void showMessage(const char *message) { record("showMessage", message, ""); }
const char *lastNativeCall(void) { return last; }
