/* Stand-in for the Steam client: built to steam.exe so that the process is named "steam"; it runs until ended. */
#include <unistd.h>

int main(void)
{
    for (;;)
        pause();
}
