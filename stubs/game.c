/*
 * Stand-in for the game (poptb.exe and d3dpoptb.exe), built from this one file under both
 * names. It is no game and runs no injected code: it maps zeroed read-write memory over the
 * game's addresses 0x400000 to 0xA00000 and the spare area in spare.h, then waits until it is
 * ended, so that the launcher has memory to read, patch and allocate in.
 */
#include <stdio.h>
#include <sys/mman.h>
#include <unistd.h>
#include "spare.h"

static int map(unsigned long address, unsigned long size)
{
    void *memory = mmap((void *)address, size, PROT_READ | PROT_WRITE,
                        MAP_PRIVATE | MAP_ANONYMOUS | MAP_FIXED_NOREPLACE, -1, 0);
    if (memory != (void *)address)
    {
        perror("mmap");
        return 0;
    }
    return 1;
}

int main(void)
{
    if (!map(0x400000UL, 0x600000UL) || !map(SPARE_BASE, SPARE_SIZE))
        return 1;
    for (;;)
        pause();
}
