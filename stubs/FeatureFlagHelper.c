/*
 * Stand-in for the native feature-flag library FeatureFlagHelper.dll, which is not part of this
 * code and is Windows-only. Built as a shared object under that file name, it exports every name
 * the wrapper looks up. At each call it reads FeatureFlags.txt beside itself, lines name=value: a
 * boolean is true for "true" in any case or "1", numbers are integers, and a name not in the file
 * reads as false, 0 or empty, and not found. Strings are UTF-16, two bytes a character; BOOL is a
 * 4-byte int. After useCEBFeatureFlags is called, the name useCEBFeatureFlags reads as true.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define FLAG_FOUND 0
#define FLAG_NOTFOUND 1
#define MAX_TEXT 1024

static int ceb_feature_flags_used = 0;

/* Copies the value of name into value (empty when absent) and returns 1 when the name is listed. */
static int lookup(const char *name, char *value, size_t size)
{
    Dl_info info;
    char path[4096];
    char line[MAX_TEXT];
    size_t name_length = strlen(name);
    int found = 0;
    FILE *file;

    value[0] = '\0';
    if (ceb_feature_flags_used && strcmp(name, "useCEBFeatureFlags") == 0)
    {
        snprintf(value, size, "true");
        return 1;
    }

    if (!dladdr((void *)lookup, &info) || info.dli_fname == NULL)
    {
        return 0;
    }

    const char *slash = strrchr(info.dli_fname, '/');
    int folder_length = slash ? (int)(slash - info.dli_fname + 1) : 0;
    snprintf(path, sizeof path, "%.*sFeatureFlags.txt", folder_length, info.dli_fname);
    file = fopen(path, "r");
    if (file == NULL)
    {
        return 0;
    }

    while (!found && fgets(line, sizeof line, file))
    {
        line[strcspn(line, "\r\n")] = '\0';
        if (strncmp(line, name, name_length) == 0 && line[name_length] == '=')
        {
            snprintf(value, size, "%s", line + name_length + 1);
            found = 1;
        }
    }

    fclose(file);
    return found;
}

static int is_true(const char *value)
{
    return strcasecmp(value, "true") == 0 || strcmp(value, "1") == 0;
}

static int flag(const char *name)
{
    char value[MAX_TEXT];
    lookup(name, value, sizeof value);
    return is_true(value);
}

static long long number(const char *name, int *found)
{
    char value[MAX_TEXT];
    *found = lookup(name, value, sizeof value);
    return strtoll(value, NULL, 10);
}

/* UTF-16 key to a narrow name; characters outside ASCII become '?'. */
static void narrow(const uint16_t *text, char *name, size_t size)
{
    size_t i = 0;
    for (; text != NULL && text[i] != 0 && i + 1 < size; i++)
    {
        name[i] = text[i] < 128 ? (char)text[i] : '?';
    }
    name[i] = '\0';
}

/* Writes text as UTF-16 into buffer, no more than size characters with the terminator. */
static void widen(const char *text, uint16_t *buffer, int size)
{
    int i = 0;
    if (buffer == NULL || size <= 0)
    {
        return;
    }
    for (; text[i] != '\0' && i + 1 < size; i++)
    {
        buffer[i] = (unsigned char)text[i];
    }
    buffer[i] = 0;
}

/* Writes the value of the UTF-16 key into buffer and returns 1 when the key is listed. */
static int string_value(const uint16_t *key, uint16_t *buffer, int size)
{
    char name[MAX_TEXT];
    char value[MAX_TEXT];
    narrow(key, name, sizeof name);
    int found = lookup(name, value, sizeof value);
    widen(value, buffer, size);
    return found;
}

#define PARAMETERLESS_FLAG(name) int name(void) { return flag(#name); }

PARAMETERLESS_FLAG(isAuthmanLiteEnabled)
PARAMETERLESS_FLAG(isLongLivedTokenEnabled)
PARAMETERLESS_FLAG(isConnectionLeaseEnabled)
PARAMETERLESS_FLAG(isIcaFileInMemoryEnabled)
PARAMETERLESS_FLAG(isSendNetworkInfoToCASEnabled)
PARAMETERLESS_FLAG(isDevicePostureEnabled)
PARAMETERLESS_FLAG(isSeamlessZtnaSsoEnabled)
PARAMETERLESS_FLAG(isCwaToSraIpcEnabled)
PARAMETERLESS_FLAG(isCwaToSraCloudStoreEnabled)
PARAMETERLESS_FLAG(isCommonGacsLibraryFlowEnabled)
PARAMETERLESS_FLAG(isHTTPRedirectionEnabled)
PARAMETERLESS_FLAG(isUserAgentControllerEnabled)
PARAMETERLESS_FLAG(isTokenStoringEnabled)
PARAMETERLESS_FLAG(isConfigAccountFromSelfServiceEnabled)
PARAMETERLESS_FLAG(isSoftwareRenderingEnabledforSelfService)
PARAMETERLESS_FLAG(isAnalyticsBufferingEnabled)
PARAMETERLESS_FLAG(isAccountMigrationEnabled)
PARAMETERLESS_FLAG(isEdgeWebviewEnabled)
PARAMETERLESS_FLAG(isOverLayGreyScreenRemovalEnabled)
PARAMETERLESS_FLAG(isJumpListSupportEnabled)
PARAMETERLESS_FLAG(isStartMenuActionsSupportEnabled)
PARAMETERLESS_FLAG(isReconnectionPromptEnabled)
PARAMETERLESS_FLAG(isNewLaunchExpEnabled)
PARAMETERLESS_FLAG(isPerformanceInstrumentationEnabled)
PARAMETERLESS_FLAG(isAppProtectionAntiDllInjectionEnabled)
PARAMETERLESS_FLAG(isAppProtectionHealthCheckerEnabled)
PARAMETERLESS_FLAG(isAppProtectionEventsToDirectorEnabled)
PARAMETERLESS_FLAG(isQuickDesktopLaunchEnabled)
PARAMETERLESS_FLAG(isLaunchCEBFromWSUIEnabled)
PARAMETERLESS_FLAG(isDesktopViewerPowerSavingEnabled)
PARAMETERLESS_FLAG(isNewLaunchExperienceForSFEnabled)
PARAMETERLESS_FLAG(isCompressedGroupsEnabled)
PARAMETERLESS_FLAG(isDesktopShortcutsViaWSUIEnabled)
PARAMETERLESS_FLAG(isQuickDesktopLaunchForSFEnabled)
PARAMETERLESS_FLAG(isUnifiedAuthenticationEnabled)
PARAMETERLESS_FLAG(isAADSSOEnabled)
PARAMETERLESS_FLAG(isAuthenticatedGACSSupportEnabled)
PARAMETERLESS_FLAG(isAuthenticatedGACSSupportForOnPremPostAuthEnabled)
PARAMETERLESS_FLAG(isSelfServicePerfImprovementEnabled)
PARAMETERLESS_FLAG(isBrowserModeForCloudEnabled)
PARAMETERLESS_FLAG(isOnPremFTUPerfImprovementEnabled)
PARAMETERLESS_FLAG(isStaLeaseFallbackEnabled)
PARAMETERLESS_FLAG(isLocalAppProtectionEnabled)
PARAMETERLESS_FLAG(isChromiumTabStyleEnabled)
PARAMETERLESS_FLAG(isGoNativeForCloudEnabled)
PARAMETERLESS_FLAG(isResumableDownloadEnabled)
PARAMETERLESS_FLAG(isMultiStoreGACSSupportEnabled)
PARAMETERLESS_FLAG(isSingleStoreHybridGACSSupportEnabled)
PARAMETERLESS_FLAG(isGacsHybridForBeEnabled)
PARAMETERLESS_FLAG(isBatchingFilesForShieldEnabled)
PARAMETERLESS_FLAG(isVisuallyReadyNotificationsEnabled)
PARAMETERLESS_FLAG(isSimplifyBeaconLogicEnabled)
PARAMETERLESS_FLAG(isWorkspaceRestarterEnabled)
PARAMETERLESS_FLAG(isConnectionStrengthIndicatorEnabled)
PARAMETERLESS_FLAG(isOfflineAvailabilityIndicatorEnabled)
PARAMETERLESS_FLAG(isSentryForLaunchFailureEnabled)
PARAMETERLESS_FLAG(isSentryForAmEnabled)
PARAMETERLESS_FLAG(isScheduledAutoUpdateEnabled)
PARAMETERLESS_FLAG(isDiagnosticToolAsAdminEnabled)
PARAMETERLESS_FLAG(isDSAuthResiliencyEnabled)
PARAMETERLESS_FLAG(isGatewayDNSCachingEnabled)
PARAMETERLESS_FLAG(isActiveUserUpdateFeatureEnabled)
PARAMETERLESS_FLAG(isSentryForKernelCrashEnabled)
PARAMETERLESS_FLAG(isSentryForClientEnabled)
PARAMETERLESS_FLAG(isUdtRetryThreadEnabled)
PARAMETERLESS_FLAG(isAudioPLCEnabled)
PARAMETERLESS_FLAG(isResetSSLContextOnLogonEnabled)
PARAMETERLESS_FLAG(isPrinterMonitoringForClientEnabled)
PARAMETERLESS_FLAG(isInSessionReconnectEnabled)
PARAMETERLESS_FLAG(isPopSurveyEnabled)
PARAMETERLESS_FLAG(isWebLogOffSupportEnabled)
PARAMETERLESS_FLAG(isUsbRestartDeviceV2Enabled)
PARAMETERLESS_FLAG(isNewEndPointSettingsUIEnabled)
PARAMETERLESS_FLAG(isNewInSessionSettingsUIEnabled)
PARAMETERLESS_FLAG(isNewSettingsUIEnabled)
PARAMETERLESS_FLAG(isHdxDirectIntelligentRoutingEnabled)
PARAMETERLESS_FLAG(isVdgusbnV2Enabled)

int isFeatureEnabled(const uint16_t *key, int *status)
{
    char name[MAX_TEXT];
    char value[MAX_TEXT];
    narrow(key, name, sizeof name);
    *status = lookup(name, value, sizeof value) ? FLAG_FOUND : FLAG_NOTFOUND;
    return is_true(value);
}

int isSentryCrashReportingEnabled(int isProcessImpersonationNeeded)
{
    return flag("isSentryCrashReportingEnabled");
}

int getFeatureFlagStringValue(const uint16_t *key, uint16_t *flagValue, int flagValueSize)
{
    return string_value(key, flagValue, flagValueSize) ? FLAG_FOUND : FLAG_NOTFOUND;
}

int getFeatureFlagDwordValue(const uint16_t *key, int *status, int isProcessImpersonationNeeded, void *sessionToken)
{
    char name[MAX_TEXT];
    int found;
    narrow(key, name, sizeof name);
    int result = (int)number(name, &found);
    *status = found ? FLAG_FOUND : FLAG_NOTFOUND;
    return result;
}

int GetUpdaterChannelingConfig(int isProcessImpersonationNeeded)
{
    int found;
    return (int)number("GetUpdaterChannelingConfig", &found);
}

int isSilentAutoUpdateEnabled(int isProcessImpersonationNeeded)
{
    return flag("isSilentAutoUpdateEnabled");
}

void getPluginsFeatureFlagStatusForCsharp(int pluginCount, const uint16_t **pluginIds, int *pluginStatus, int isProcessImpersonationNeeded)
{
    char name[MAX_TEXT];
    for (int i = 0; i < pluginCount; i++)
    {
        narrow(pluginIds[i], name, sizeof name);
        pluginStatus[i] = flag(name);
    }
}

int GetSelectedUpdaterChannelFromLD(int isProcessImpersonationNeeded)
{
    int found;
    return (int)number("GetSelectedUpdaterChannelFromLD", &found);
}

void useCEBFeatureFlags(void)
{
    ceb_feature_flags_used = 1;
}

int isAutoUpdateV2Enabled(int isProcessImpersonationNeeded)
{
    return flag("isAutoUpdateV2Enabled");
}

int isAotLogCollectionEnabled(int isProcessImpersonationNeeded, void *sessionToken)
{
    return flag("isAotLogCollectionEnabled");
}

int IsFeatureFlagEnabled(const uint16_t *flagName, int isProcessImpersonationNeeded, void *sessionToken)
{
    char name[MAX_TEXT];
    narrow(flagName, name, sizeof name);
    return flag(name);
}

uint32_t GetFeatureFlagDword(const uint16_t *flagName, int isProcessImpersonationNeeded, void *sessionToken)
{
    char name[MAX_TEXT];
    int found;
    narrow(flagName, name, sizeof name);
    return (uint32_t)number(name, &found);
}

int GetFeatureFlagString(const uint16_t *flagName, uint16_t *flagValue, int flagValueSize, int isProcessImpersonationNeeded, void *sessionToken)
{
    return string_value(flagName, flagValue, flagValueSize) ? 0 : 1;
}
