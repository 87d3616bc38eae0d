/* Stand-in for the CAD host's native tbman.dll, not the library itself. registerControl accepts
   the button; translateStr copies the input, since no translation table of the host is rebuilt.
   Strings are UTF-16, as the plug-in marshals them. */
#include <stdint.h>

void registerControl(void *sink)
{
    (void)sink;
}

void translateStr(const uint16_t *input, uint16_t *output, int nMaxCount)
{
    int i = 0;
    if (nMaxCount <= 0)
        return;
    for (; i < nMaxCount - 1 && input[i] != 0; ++i)
        output[i] = input[i];
    output[i] = 0;
}
