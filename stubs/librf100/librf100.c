/* Stand-in for the RF card reader library librf100.dll (a device that is not here).
   Only the calls reached without a reader: rf_open finds no reader and answers the invalid
   handle, rf_RequestA finds no card (0 is failure in this API). */
#include <stdint.h>

intptr_t rf_open(int index, short vid, short pid)
{
    return (intptr_t)-1;
}

unsigned char rf_RequestA(intptr_t dev, unsigned char req_code, unsigned char *tag_type)
{
    return 0;
}
