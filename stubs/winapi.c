/*
 * Stand-in for the Windows API calls that ProcessMemory makes (kernel32.dll and ntdll.dll),
 * doing the work on Linux for the stand-in game: a handle is the process id, memory is read and
 * written through /proc/PID/mem, suspend and resume are SIGSTOP and SIGCONT, and VirtualAllocEx
 * takes whole pages from the game's spare area (spare.h), keeping its map in that area.
 */
#include <fcntl.h>
#include <signal.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <sys/types.h>
#include <unistd.h>
#include "spare.h"

static int access_memory(intptr_t process, uintptr_t address, void *buffer, uint32_t size,
                         int32_t *done, int write)
{
    char path[64];
    ssize_t count;
    int fd;

    if (done)
        *done = 0;
    snprintf(path, sizeof(path), "/proc/%ld/mem", (long)process);
    fd = open(path, write ? O_WRONLY : O_RDONLY);
    if (fd < 0)
        return 0;
    count = write ? pwrite(fd, buffer, size, (off_t)address) : pread(fd, buffer, size, (off_t)address);
    close(fd);
    if (count < 0)
        return 0;
    if (done)
        *done = (int32_t)count;
    return (uint32_t)count == size;
}

/* Windows maps a new process's image before CreateProcess returns; a process started here may
 * not have mapped the game's memory yet, so this waits for it, up to two seconds. */
intptr_t OpenProcess(uint32_t access, int32_t inherit, int32_t pid)
{
    char path[64], line[256];
    int tries, mapped = 0;
    FILE *maps;

    if (pid <= 0 || kill(pid, 0) != 0)
        return 0;
    snprintf(path, sizeof(path), "/proc/%d/maps", pid);
    for (tries = 0; tries < 200 && !mapped; tries++)
    {
        maps = fopen(path, "r");
        while (maps && fgets(line, sizeof(line), maps))
            mapped |= strncmp(line, "00400000-", 9) == 0;
        if (maps)
            fclose(maps);
        if (!mapped)
            usleep(10000);
    }
    return pid;
}

int32_t CloseHandle(intptr_t handle)
{
    return handle != 0;
}

int32_t ReadProcessMemory(intptr_t process, uintptr_t address, uint8_t *buffer, uint32_t size,
                          int32_t *read)
{
    return access_memory(process, address, buffer, size, read, 0);
}

int32_t WriteProcessMemory(intptr_t process, uintptr_t address, uint8_t *buffer, uint32_t size,
                           int32_t *written)
{
    return access_memory(process, address, buffer, size, written, 1);
}

uintptr_t VirtualAllocEx(intptr_t process, uintptr_t address, uint32_t size, uint32_t type,
                         uint32_t protect)
{
    uint8_t map[SPARE_PAGES];
    unsigned long pages = (size + SPARE_PAGE - 1) / SPARE_PAGE;
    unsigned long first, page;

    if (pages == 0 || !access_memory(process, SPARE_BASE, map, sizeof(map), NULL, 0))
        return 0;
    for (first = 1; first + pages <= SPARE_PAGES; first++)
    {
        for (page = first; page < first + pages && map[page] == 0; page++)
            ;
        if (page == first + pages)
        {
            memset(map + first, 2, pages);
            map[first] = 1;
            if (!access_memory(process, SPARE_BASE, map, sizeof(map), NULL, 1))
                return 0;
            return SPARE_BASE + first * SPARE_PAGE;
        }
        first = page;
    }
    return 0;
}

int32_t VirtualFreeEx(intptr_t process, uintptr_t address, uint32_t size, uint32_t type)
{
    uint8_t map[SPARE_PAGES];
    unsigned long page = (address - SPARE_BASE) / SPARE_PAGE;

    if (address < SPARE_BASE + SPARE_PAGE || address >= SPARE_BASE + SPARE_SIZE
        || !access_memory(process, SPARE_BASE, map, sizeof(map), NULL, 0) || map[page] != 1)
        return 0;
    do
        map[page++] = 0;
    while (page < SPARE_PAGES && map[page] == 2);
    return access_memory(process, SPARE_BASE, map, sizeof(map), NULL, 1);
}

int32_t NtSuspendProcess(intptr_t process)
{
    return process > 0 && kill(process, SIGSTOP) == 0 ? 0 : -1;
}

int32_t NtResumeProcess(intptr_t process)
{
    return process > 0 && kill(process, SIGCONT) == 0 ? 0 : -1;
}
