/* Stand-in for user32.dll's MessageBeep, which Mono lacks: a plain stand-in for the speaker.
   Built by KeywordCrawler.csproj into the program's folder as libuser32.so; each beep is
   reported on stderr. */
#include <stdio.h>

int MessageBeep(unsigned int type)
{
	fprintf(stderr, "MessageBeep(0x%x)\n", type);
	return 1;
}
