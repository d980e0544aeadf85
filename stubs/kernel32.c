/*
 * Stand-in for Windows' kernel32 loader calls, which do not exist off Windows: LoadLibrary over
 * dlopen and GetProcAddress over dlsym. Built as libkernel32.so, and reachable as kernel32.dll.so
 * too, since the code imports both "kernel32" and "kernel32.dll".
 */
#include <dlfcn.h>

void *LoadLibrary(const char *path)
{
    return dlopen(path, RTLD_NOW);
}

void *GetProcAddress(void *handle, const char *name)
{
    return dlsym(handle, name);
}
