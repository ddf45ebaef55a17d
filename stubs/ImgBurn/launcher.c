/* Stand-in for ImgBurn.exe (the burning program shipped with TORBENIX): this native launcher carries ImgBurn's
 * process name (the program finds and stops ImgBurn by that name) and runs the work, ImgBurnCore.exe beside it
 * (ImgBurn.cs), with mono, passing the command line, output and exit code through. Stopping the launcher stops
 * the work. Built with cc as ImgBurn.exe into the program's output folder. */
#include <limits.h>
#include <signal.h>
#include <stdio.h>
#include <string.h>
#include <sys/prctl.h>
#include <sys/wait.h>
#include <unistd.h>

int main(int argc, char **argv)
{
    char core[PATH_MAX];
    char *args[argc + 2];
    int status, i;
    ssize_t n = readlink("/proc/self/exe", core, sizeof core - 32);
    pid_t pid;
    if (n < 0) return 2;
    core[n] = 0;
    strcpy(strrchr(core, '/') + 1, "ImgBurnCore.exe");
    args[0] = "mono";
    args[1] = core;
    for (i = 1; i < argc; i++) args[i + 1] = argv[i];
    args[argc + 1] = NULL;
    pid = fork();
    if (pid == 0)
    {
        prctl(PR_SET_PDEATHSIG, SIGKILL);
        execvp("mono", args);
        _exit(127);
    }
    if (pid < 0 || waitpid(pid, &status, 0) < 0) return 2;
    return WIFEXITED(status) ? WEXITSTATUS(status) : 1;
}
