/*
 * Stand-in for the Windows Installer (msi.dll), which Linux does not have. Built as
 * libmsi.so, it is what Mono loads for [DllImport("msi.dll")]. It installs nothing: it
 * answers as the Windows Installer does for a package that installed and needs a reboot,
 * and logs each install while logging is on. Under Mono, CharSet.Auto strings are UTF-8.
 */
#include <stdio.h>

#define ERROR_SUCCESS                       0u
#define ERROR_SUCCESS_REBOOT_REQUIRED       3010u
#define ERROR_INSTALL_PACKAGE_OPEN_FAILED   1619u
#define INSTALLUILEVEL_DEFAULT              1

static int          ui_level = INSTALLUILEVEL_DEFAULT;
static char         log_file[4096];

int MsiSetInternalUI(int level, void *window)
{
    int previous = ui_level;

    (void)window;
    ui_level = level;
    return previous;
}

unsigned int MsiEnableLog(unsigned int mode, const char *file, unsigned int attributes)
{
    (void)attributes;
    snprintf(log_file, sizeof log_file, "%s", (mode != 0u && file != NULL) ? file : "");
    return ERROR_SUCCESS;
}

unsigned int MsiInstallProduct(const char *package, const char *command_line)
{
    unsigned int result = ERROR_SUCCESS_REBOOT_REQUIRED;
    FILE *pkg = fopen(package, "rb");

    if (pkg == NULL)
        result = ERROR_INSTALL_PACKAGE_OPEN_FAILED;
    else
        fclose(pkg);

    if (log_file[0] != '\0') {
        FILE *log = fopen(log_file, "a");

        if (log != NULL) {
            fprintf(log, "%s, %s, %u\n", package, command_line ? command_line : "", result);
            fclose(log);
        }
    }
    return result;
}
