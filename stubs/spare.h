/*
 * Stand-in only: the spare area that the stand-in game (game.c) maps and from which the
 * Windows API stand-in (winapi.c) hands out VirtualAllocEx's memory. Its first page is the
 * allocation map, one byte a page: 0 free, 1 the first page of a block, 2 a page that follows.
 */
#define SPARE_BASE 0x10000000UL
#define SPARE_SIZE 0x01000000UL
#define SPARE_PAGE 0x1000UL
#define SPARE_PAGES (SPARE_SIZE / SPARE_PAGE)
