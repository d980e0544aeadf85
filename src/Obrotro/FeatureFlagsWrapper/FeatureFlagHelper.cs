/*
 * Loads a native feature-flag library on first use and exposes its exports as static methods that
 * return flag values, each with a fixed fallback. The static constructor calls Init. Init tries an
 * optional directory, then the running executable's directory, then a path for the current
 * architecture read from the registry. Once a load succeeds, it resolves every
 * FeatureFlagHelperMethods name with GetProcAddress and stores the addresses in a shared
 * dictionary. Each public method then checks the initialized flag, looks up its address, wraps it
 * in a delegate with the matching native signature and calls it. A missing library, a missing
 * export or an exception is written to Trace and turned into that method's default value; nothing
 * is thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Obrotro.FeatureFlagsWrapper
{
    internal static class FeatureFlagHelper
    {
        public const string CWARegistryLocation = @"Software\Obrotro\Install\ICA Client";
        public const string CWALaunchLocation = "InstallFolder";
        public const string Receiver = "Receiver";
        /// <summary>
        /// File name that Init joins onto a candidate directory, both for the optional path
        /// argument and for the directory of the running executable.
        /// </summary>
        public const string FeatureFlagHelperDLL = "FeatureFlagHelper.dll";
        /// <summary>
        /// Registry subkey that GetModulePath opens under HKLM first and then HKCU. Its value names
        /// are the architecture tags produced by GetModulePathName, and each value holds a full
        /// path to the library.
        /// </summary>
        public const string FeatureFlagHelperPath = @"Software\Obrotro\Receiver\Modules\FeatureFlagHelper.dll";
        /// <summary>
        /// Handle returned by LoadLibrary. It stays zero until one of Init's load attempts
        /// succeeds, and every later attempt in Init runs only while it is still zero.
        /// </summary>
        private static IntPtr _moduleHandle = IntPtr.Zero;
        /// <summary>
        /// Set only after a library was loaded and its exports were looked up. Every public wrapper
        /// checks this first and returns its fallback while it is false, so no native call is made
        /// without a loaded module.
        /// </summary>
        private static bool _isInitialized = false;
        /// <summary>
        /// Maps each method tag to its export address. Init fills it once; a tag with no entry
        /// means GetProcAddress found no such export, and the matching wrapper then returns its
        /// fallback.
        /// </summary>
        private static readonly Dictionary<FeatureFlagHelperMethods, IntPtr> _functions = new Dictionary<FeatureFlagHelperMethods, IntPtr>();

        /// <summary>
        /// Status written by the native side. The numeric values must match what the library
        /// writes: 0 means the flag was found, 1 means not found. The wrappers preset
        /// FLAG_NOTFOUND, so a call that never writes the status reports not found.
        /// </summary>
        private enum FEATURE_FLAG_STATUS
        {
            FLAG_FOUND = 0
                , FLAG_NOTFOUND = 1
        }

        /// <summary>
        /// Each member's name, taken verbatim through ToString(), is the export name passed to
        /// GetProcAddress. Renaming a member changes which export is looked up. The public method
        /// name can differ from the export name: GetPluginsFeatureFlagStatus uses
        /// getPluginsFeatureFlagStatusForCsharp.
        /// </summary>
        private enum FeatureFlagHelperMethods
        {
            isAuthmanLiteEnabled,
            isLongLivedTokenEnabled,
            isConnectionLeaseEnabled,
            isIcaFileInMemoryEnabled,
            isSendNetworkInfoToCASEnabled,
            isDevicePostureEnabled,
            isSeamlessZtnaSsoEnabled,
            isCwaToSraIpcEnabled,
            isCwaToSraCloudStoreEnabled,
            isCommonGacsLibraryFlowEnabled,
            isHTTPRedirectionEnabled,
            isUserAgentControllerEnabled,
            isTokenStoringEnabled,
            isConfigAccountFromSelfServiceEnabled,
            isSoftwareRenderingEnabledforSelfService,
            isAnalyticsBufferingEnabled,
            isAccountMigrationEnabled,
            isEdgeWebviewEnabled,
            isOverLayGreyScreenRemovalEnabled,
            isJumpListSupportEnabled,
            isStartMenuActionsSupportEnabled,
            isReconnectionPromptEnabled,
            isNewLaunchExpEnabled,
            isPerformanceInstrumentationEnabled,
            isAppProtectionAntiDllInjectionEnabled,
            isAppProtectionHealthCheckerEnabled,
            isAppProtectionEventsToDirectorEnabled,
            isQuickDesktopLaunchEnabled,
            isLaunchCEBFromWSUIEnabled,
            isDesktopViewerPowerSavingEnabled,
            isNewLaunchExperienceForSFEnabled,
            isCompressedGroupsEnabled,
            isDesktopShortcutsViaWSUIEnabled,
            isQuickDesktopLaunchForSFEnabled,
            isUnifiedAuthenticationEnabled,
            isAADSSOEnabled,
            isAuthenticatedGACSSupportEnabled,
            isAuthenticatedGACSSupportForOnPremPostAuthEnabled,
            isSelfServicePerfImprovementEnabled,
            isBrowserModeForCloudEnabled,
            isOnPremFTUPerfImprovementEnabled,
            isStaLeaseFallbackEnabled,
            isLocalAppProtectionEnabled,
            isChromiumTabStyleEnabled,
            isGoNativeForCloudEnabled,
            isResumableDownloadEnabled,
            isMultiStoreGACSSupportEnabled,
            isSingleStoreHybridGACSSupportEnabled,
            isGacsHybridForBeEnabled,
            isBatchingFilesForShieldEnabled,
            isVisuallyReadyNotificationsEnabled,
            isSimplifyBeaconLogicEnabled,
            isWorkspaceRestarterEnabled,
            isConnectionStrengthIndicatorEnabled,
            isOfflineAvailabilityIndicatorEnabled,
            isSentryForLaunchFailureEnabled,
            isSentryForAmEnabled,
            isScheduledAutoUpdateEnabled,
            isDiagnosticToolAsAdminEnabled,
            isDSAuthResiliencyEnabled,
            isGatewayDNSCachingEnabled,
            isActiveUserUpdateFeatureEnabled,
            isSentryForKernelCrashEnabled,
            isSentryForClientEnabled,
            isUdtRetryThreadEnabled,
            isAudioPLCEnabled,
            isResetSSLContextOnLogonEnabled,
            isPrinterMonitoringForClientEnabled,
            isInSessionReconnectEnabled,
            isPopSurveyEnabled,
            isWebLogOffSupportEnabled,
            isUsbRestartDeviceV2Enabled,
            isNewEndPointSettingsUIEnabled,
            isNewInSessionSettingsUIEnabled,
            isNewSettingsUIEnabled,
            isHdxDirectIntelligentRoutingEnabled,
            isVdgusbnV2Enabled,
            isFeatureEnabled,
            isSentryCrashReportingEnabled,
            getFeatureFlagStringValue,
            getFeatureFlagDwordValue,
            GetUpdaterChannelingConfig,
            isSilentAutoUpdateEnabled,
            getPluginsFeatureFlagStatusForCsharp,
            GetSelectedUpdaterChannelFromLD,
            useCEBFeatureFlags,
            isAutoUpdateV2Enabled,
            isAotLogCollectionEnabled,
            IsFeatureFlagEnabled,
            GetFeatureFlagDword,
            GetFeatureFlagString
        }

        #region External Methods
        /// <summary>
        /// ExactSpelling is left false and the charset defaults to ANSI, so the runtime binds to
        /// the A-suffixed LoadLibrary export, which matches the LPStr marshalling of the file name.
        /// SetLastError keeps the Win32 error code available after a failed load.
        /// </summary>
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        [DllImport("kernel32", EntryPoint = "LoadLibrary", SetLastError = true)]
        private static extern IntPtr LoadLibrary(
            [MarshalAs(UnmanagedType.LPStr)] string lpFileName);

        /// <summary>
        /// GetProcAddress takes an ANSI procedure name and has a single kernel32 export, which is
        /// why ExactSpelling is true and no suffix is probed.
        /// </summary>
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        private static extern IntPtr GetProcAddress(IntPtr hModule, string procName);
        #endregion

        /// <summary>
        /// Runs once, before the first call to a static method or the first use of a non-const
        /// field. Init is called only here and without a path, so the search starts at the
        /// executable's directory. A failed load is not retried, and every wrapper returns its
        /// fallback for the rest of the process. Init catches its own exceptions, so a load failure
        /// does not escape as a type-initialization error.
        /// </summary>
        static FeatureFlagHelper()
        {
            Init();
        }



        /// <summary>
        /// Reads the library path from the FeatureFlagHelperPath key, using modulePathName as the
        /// value name. HKLM is tried first and HKCU only when the HKLM key is absent. Returns an
        /// empty string when neither key or value exists, or when reading throws.
        /// </summary>
        private static string GetModulePath(string modulePathName)
        {
            string emptyPath = String.Empty;
            string moduleDllPath = String.Empty;
            Microsoft.Win32.RegistryKey moduleRegistryInfoKey = null;
            try
            {

                // HKLM is opened first. The HKCU key is read only when the HKLM key does not
                // exist, not when the HKLM key exists but lacks the value.
                moduleRegistryInfoKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(FeatureFlagHelperPath);
                if (moduleRegistryInfoKey == null)
                {
                    moduleRegistryInfoKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(FeatureFlagHelperPath);
                }
                // The null-conditional and the coalesce both yield an empty string when no key was
                // opened. GetValue returns emptyPath when the value name is missing. A value that
                // is not a string, such as a DWORD, makes the cast throw, and the catch below
                // turns that into an empty path.
                moduleDllPath = (string)(moduleRegistryInfoKey?.GetValue(modulePathName, emptyPath) ?? emptyPath);
                if (String.IsNullOrEmpty(moduleDllPath))
                {
                    Trace.WriteLine("ERROR: Couldn't read FeatureFlagHelper dll registry path");
                }
            }
            catch
            {
                // Any registry error, including access denied or a wrong value type, is reported
                // as an empty path, so Init treats it the same as an absent entry.
                moduleDllPath = emptyPath;
                Trace.WriteLine("ERROR: Couldn't read FeatureFlagHelper dll registry path due to exception");
            }
            finally
            {
                // Closes whichever key was opened, on both the success and the exception path; a
                // null key is skipped.
                moduleRegistryInfoKey?.Close();
            }

            return moduleDllPath;
        }


        /// <summary>
        /// Picks the registry value name from the architecture of the running process, not of the
        /// machine. An x64 process emulated on an Arm64 device reads "X64". Arm64 reads "ARM64",
        /// and every other architecture, including 32-bit Arm, falls back to "X86".
        /// </summary>
        private static string GetModulePathName()
        {
            string modulePathName;
            switch (RuntimeInformation.ProcessArchitecture)
            {
                case Architecture.X64:
                    modulePathName = "X64";
                    break;

                case Architecture.Arm64:
                    modulePathName = "ARM64";
                    break;

                default:
                    modulePathName = "X86";
                    break;
            }
            return modulePathName;
        }

        /// <summary>
        /// Private method to initialise the feature flag helper
        /// </summary>
        private static bool Init(string path = "")
        {
            try
            {
                // Makes repeated calls cheap and keeps the already-filled function table from
                // being rebuilt.
                if (_isInitialized)
                {
                    return true;
                }

                // Try once to load the dll from given path
                if (!String.IsNullOrEmpty(path))
                {
                    // Only the file name is appended to the caller's directory. If LoadLibrary
                    // fails, the handle stays zero and the next strategy runs.
                    _moduleHandle = LoadLibrary(Path.Combine(path, FeatureFlagHelperDLL));
                }

                // Try from the directory of the current process
                if (_moduleHandle == IntPtr.Zero)
                {
                    // Disposes the Process object right after reading the executable path.
                    // MainModule can be null, which the next line turns into an empty string so
                    // the directory probe is skipped.
                    using (Process currentProcess = Process.GetCurrentProcess())
                    {
                        string dllPath = currentProcess.MainModule?.FileName ?? string.Empty;
                        if (!String.IsNullOrEmpty(dllPath))
                        {
                            // Strips the executable name to leave its folder; GetDirectoryName
                            // returns null for a root path, which is coalesced to empty and also
                            // skips the probe.
                            dllPath = Path.GetDirectoryName(dllPath) ?? string.Empty;
                        }

                        if (!String.IsNullOrEmpty(dllPath))
                        {
                            dllPath = Path.Combine(dllPath, FeatureFlagHelperDLL);
                            _moduleHandle = LoadLibrary(dllPath);
                        }
                    }
                }

                // Try from client directory
                if (_moduleHandle == IntPtr.Zero)
                {
                    // Unlike the two earlier steps, the registry value is passed to LoadLibrary as
                    // is, so it must be the full path of the library file itself, not a folder.
                    string dllPath = GetModulePath(GetModulePathName());
                    if (!String.IsNullOrEmpty(dllPath))
                    {
                        _moduleHandle = LoadLibrary(dllPath);
                    }
                }

                // All three strategies failed. The method returns false with _isInitialized still
                // false, so every wrapper returns its fallback.
                if (_moduleHandle == IntPtr.Zero)
                {
                    Trace.WriteLine("ERROR: FeatureFlagHelper.dll could not be loaded.");
                    return false;
                }

                if (_moduleHandle != IntPtr.Zero)
                {
                    // Looks up every enum member, whether or not a wrapper uses it. A missing
                    // export is logged and skipped rather than failing initialization, so a
                    // library that lacks some functions still serves the others.
                    foreach (FeatureFlagHelperMethods method in Enum.GetValues(typeof(FeatureFlagHelperMethods)))
                    {
                        IntPtr functionPtr = GetProcAddress(_moduleHandle, method.ToString());
                        if (functionPtr == IntPtr.Zero)
                        {
                            Trace.WriteLine($"ERROR: Function {method} not found in {FeatureFlagHelperDLL}.");
                        }
                        else
                        {
                            _functions[method] = functionPtr;
                        }
                    }
                    // Marked initialized even when some exports were missing; those wrappers fail
                    // later at the dictionary lookup instead.
                    _isInitialized = true;
                    return true;
                }                
            }
            catch (Exception ex)
            {
                // Any exception thrown in the steps above, for example while reading MainModule,
                // ends Init here, so any later load strategy is not tried, and false is returned.
                Trace.WriteLine("ERROR: Exception occurred while loading feature flag handlers: " + ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Native signature shared by every parameterless boolean flag export: stdcall, no
        /// arguments, returning a 4-byte Win32 BOOL that is marshalled to a managed bool.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private delegate bool StandardDelegate();

        /// <summary>
        /// Standard helper to invoke a feature flag method.
        /// </summary>
        /// <param name="method">Feature method enum.</param>
        /// <param name="defaultValue">Return value if there are any errors when invoking method.</param>
        private static bool StandardCallHelper(FeatureFlagHelperMethods method, bool defaultValue = false)
        {
            try
            {
                // Checked on every call because the static constructor may have failed to load the
                // library. The caller's fallback is returned, never an exception.
                if (!_isInitialized)
                {
                    Trace.TraceError("FeatureFlagHelper is not initialized.");
                    return defaultValue;
                }

                // An export missing from the loaded library has no entry, so the fallback is
                // returned for that flag alone.
                if (!_functions.TryGetValue(method, out IntPtr funcPtr))
                {
                    Trace.TraceError($"Function pointer for {method} was not found.");
                    return defaultValue;
                }

                // A new delegate is built from the raw address on each call. Its signature must
                // match the native export exactly; a mismatch is not detected here and shows up
                // only when Invoke runs.
                var isFeatureMethod = Marshal.GetDelegateForFunctionPointer<StandardDelegate>(funcPtr);
                if (isFeatureMethod == null)
                {
                    Trace.TraceError($"Failed to get delegate for {method}.");
                    return defaultValue;
                }

                // The native result is returned as is. Only failures before or during the call
                // produce defaultValue.
                return isFeatureMethod.Invoke();
            }
            catch (Exception ex)
            {
                // A managed exception from marshalling or the call is logged with its full text
                // and the fallback is returned below.
                Trace.TraceError($"Exception while trying to execute function {method}: {ex}");
            }

            return defaultValue;
        }

        /// <summary>
        /// Passes true as the fallback, so this flag reads as on when the library or export is
        /// unavailable. Wrappers that omit the second argument read as off in the same situation.
        /// </summary>
        public static bool isAuthmanLiteEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isAuthmanLiteEnabled, true);
        }

        public static bool isLongLivedTokenEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isLongLivedTokenEnabled, true);
        }

        public static bool isConnectionLeaseEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isConnectionLeaseEnabled, true);
        }

        /// <summary>
        /// No fallback argument, so StandardCallHelper's default of false is returned whenever the
        /// native value cannot be read.
        /// </summary>
        public static bool isIcaFileInMemoryEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isIcaFileInMemoryEnabled);
        }

        public static bool isSendNetworkInfoToCASEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isSendNetworkInfoToCASEnabled);
        }

        public static bool isDevicePostureEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isDevicePostureEnabled);
        }

        public static bool isSeamlessZtnaSsoEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isSeamlessZtnaSsoEnabled);
        }

        public static bool isCwaToSraIpcEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isCwaToSraIpcEnabled);
        }

        public static bool isCwaToSraCloudStoreEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isCwaToSraCloudStoreEnabled);
        }

        public static bool isCommonGacsLibraryFlowEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isCommonGacsLibraryFlowEnabled);
        }

        public static bool isHTTPRedirectionEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isHTTPRedirectionEnabled, true);
        }

        public static bool isUserAgentControllerEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isUserAgentControllerEnabled, true);
        }
        /// <summary>
        /// Like the other one-line wrappers, this differs from its neighbours only by enum tag and
        /// fallback. Changing the fallback changes behaviour only when the native library or export
        /// is absent.
        /// </summary>
        public static bool isTokenStoringEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isTokenStoringEnabled, true);
        }

        public static bool isConfigAccountFromSelfServiceEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isConfigAccountFromSelfServiceEnabled, true);
        }

        public static bool isSoftwareRenderingEnabledforSelfService()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isSoftwareRenderingEnabledforSelfService);
        }

        public static bool isAnalyticsBufferingEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isAnalyticsBufferingEnabled, true);
        }
        public static bool isAccountMigrationEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isAccountMigrationEnabled);
        }

        public static bool isEdgeWebviewEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isEdgeWebviewEnabled, true);
        }

        public static bool isOverLayGreyScreenRemovalEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isOverLayGreyScreenRemovalEnabled, true);
        }

        public static bool isJumpListSupportEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isJumpListSupportEnabled);
        }

        public static bool isStartMenuActionsSupportEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isStartMenuActionsSupportEnabled);
        }

        public static bool isReconnectionPromptEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isReconnectionPromptEnabled);
        }

        public static bool isNewLaunchExpEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isNewLaunchExpEnabled);
        }

        public static bool isPerformanceInstrumentationEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isPerformanceInstrumentationEnabled);
        }

        public static bool isAppProtectionAntiDllInjectionEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isAppProtectionAntiDllInjectionEnabled);
        }

        public static bool isAppProtectionHealthCheckerEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isAppProtectionHealthCheckerEnabled, true);
        }

        public static bool isAppProtectionEventsToDirectorEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isAppProtectionEventsToDirectorEnabled, true);
        }

        public static bool isQuickDesktopLaunchEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isQuickDesktopLaunchEnabled);
        }

        public static bool isLaunchCEBFromWSUIEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isLaunchCEBFromWSUIEnabled);
        }

        public static bool isDesktopViewerPowerSavingEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isDesktopViewerPowerSavingEnabled);
        }


        public static bool isNewLaunchExperienceForSFEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isNewLaunchExperienceForSFEnabled);
        }


        public static bool isCompressedGroupsEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isCompressedGroupsEnabled);
        }

        public static bool isDesktopShortcutsViaWSUIEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isDesktopShortcutsViaWSUIEnabled);
        }

        public static bool isQuickDesktopLaunchForSFEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isQuickDesktopLaunchForSFEnabled);
        }

        public static bool isUnifiedAuthenticationEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isUnifiedAuthenticationEnabled);
        }

        public static bool isAADSSOEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isAADSSOEnabled);
        }

        public static bool isAuthenticatedGACSSupportEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isAuthenticatedGACSSupportEnabled);
        }

        public static bool isAuthenticatedGACSSupportForOnPremPostAuthEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isAuthenticatedGACSSupportForOnPremPostAuthEnabled);
        }

        public static bool isSelfServicePerfImprovementEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isSelfServicePerfImprovementEnabled);
        }

        public static bool isBrowserModeForCloudEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isBrowserModeForCloudEnabled);
        }

        public static bool isOnPremFTUPerfImprovementEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isOnPremFTUPerfImprovementEnabled);
        }

        public static bool isStaLeaseFallbackEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isStaLeaseFallbackEnabled);
        }

        public static bool isLocalAppProtectionEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isLocalAppProtectionEnabled);
        }

        public static bool isChromiumTabStyleEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isChromiumTabStyleEnabled);
        }

        /// <summary>
        /// Falls back to true, so without the library this flag reads as on.
        /// </summary>
        public static bool isGoNativeForCloudEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isGoNativeForCloudEnabled, true);
        }

        public static bool isResumableDownloadEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isResumableDownloadEnabled, true);
        }

        public static bool isMultiStoreGACSSupportEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isMultiStoreGACSSupportEnabled);
        }

        public static bool isSingleStoreHybridGACSSupportEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isSingleStoreHybridGACSSupportEnabled);
        }

        public static bool isGacsHybridForBeEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isGacsHybridForBeEnabled);
        }
        public static bool isBatchingFilesForShieldEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isBatchingFilesForShieldEnabled);
        }

        public static bool isVisuallyReadyNotificationsEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isVisuallyReadyNotificationsEnabled);
        }

        public static bool isSimplifyBeaconLogicEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isSimplifyBeaconLogicEnabled);
        }

        public static bool isWorkspaceRestarterEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isWorkspaceRestarterEnabled, true);
        }

        public static bool isConnectionStrengthIndicatorEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isConnectionStrengthIndicatorEnabled, true);
        }

        public static bool isOfflineAvailabilityIndicatorEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isOfflineAvailabilityIndicatorEnabled, true);
        }

        public static bool isSentryForLaunchFailureEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isSentryForLaunchFailureEnabled, true);
        }

        public static bool isSentryForAmEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isSentryForAmEnabled, true);
        }

        public static bool isScheduledAutoUpdateEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isScheduledAutoUpdateEnabled);
        }
        public static bool isDiagnosticToolAsAdminEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isDiagnosticToolAsAdminEnabled);
        }
        public static bool isDSAuthResiliencyEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isDSAuthResiliencyEnabled);
        }

        public static bool isGatewayDNSCachingEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isGatewayDNSCachingEnabled, true);
        }

        public static bool isActiveUserUpdateFeatureEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isActiveUserUpdateFeatureEnabled, true);
        }

        public static bool isSentryForKernelCrashEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isSentryForKernelCrashEnabled, true);
        }

        public static bool isSentryForClientEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isSentryForClientEnabled, true);
        }

        public static bool isUdtRetryThreadEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isUdtRetryThreadEnabled, true);
        }

        public static bool isAudioPLCEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isAudioPLCEnabled, true);
        }
        public static bool isResetSSLContextOnLogonEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isResetSSLContextOnLogonEnabled);
        }

        public static bool isPrinterMonitoringForClientEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isPrinterMonitoringForClientEnabled, true);
        }

        public static bool isInSessionReconnectEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isInSessionReconnectEnabled);
        }

        public static bool isPopSurveyEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isPopSurveyEnabled);
        }

        public static bool isWebLogOffSupportEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isWebLogOffSupportEnabled, true);
        }

        public static bool isUsbRestartDeviceV2Enabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isUsbRestartDeviceV2Enabled);
        }

        public static bool isNewEndPointSettingsUIEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isNewEndPointSettingsUIEnabled);
        }

        public static bool isNewInSessionSettingsUIEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isNewInSessionSettingsUIEnabled);
        }

        public static bool isNewSettingsUIEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isNewSettingsUIEnabled);
        }
        public static bool isHdxDirectIntelligentRoutingEnabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isHdxDirectIntelligentRoutingEnabled);
        }

        public static bool isVdgusbnV2Enabled()
        {
            return StandardCallHelper(FeatureFlagHelperMethods.isVdgusbnV2Enabled);
        }

        /// <summary>
        /// The key is marshalled as a UTF-16 pointer for input only, and the status is passed by
        /// reference so the native side can report whether the key exists apart from its value.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private delegate bool Delegate_isFeatureEnabled([In][MarshalAs(UnmanagedType.LPWStr)] StringBuilder strFlagKey, ref FEATURE_FLAG_STATUS FeatureFlagStatus);

        /// <summary>
        /// Returns the native boolean and sets found from the status the native side writes. found
        /// is cleared before any check, so every early return and every exception leaves it false
        /// and returns false.
        /// </summary>
        public static bool isFeatureEnabled(string strFeatureKey, ref bool found)
        {
            FeatureFlagHelperMethods method = FeatureFlagHelperMethods.isFeatureEnabled;
            bool defaultValue = false;
            found = false;
            try
            {
                if (!_isInitialized)
                {
                    Trace.TraceError("FeatureFlagHelper is not initialized.");
                    return defaultValue;
                }

                if (!_functions.TryGetValue(method, out IntPtr funcPtr))
                {
                    Trace.TraceError($"Function pointer for {method} was not found.");
                    return defaultValue;
                }

                var isFeatureMethod = Marshal.GetDelegateForFunctionPointer<Delegate_isFeatureEnabled>(funcPtr);
                if (isFeatureMethod == null)
                {
                    Trace.TraceError($"Failed to get delegate for {method}.");
                    return defaultValue;
                }

                // Preset to not found, so found is true only when the native function explicitly
                // writes FLAG_FOUND (0).
                FEATURE_FLAG_STATUS status = FEATURE_FLAG_STATUS.FLAG_NOTFOUND;
                // A StringBuilder initialized with the key is handed over as an LPWStr. With [In]
                // only, nothing the native side writes to it is copied back.
                bool result = isFeatureMethod.Invoke(new StringBuilder(strFeatureKey), ref status);
                found = status == FEATURE_FLAG_STATUS.FLAG_FOUND;
                return result;
            }
            catch (Exception ex)
            {
                Trace.TraceError($"Exception while trying to execute function {method}: {ex}");
            }

            return defaultValue;
        }


        /// <summary>
        /// Takes one BOOL argument that is passed straight through to the native side.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private delegate bool Delegate_isSentryCrashReportingEnabled([In][MarshalAs(UnmanagedType.Bool)] bool isProcessImpersonationNeeded);

        /// <summary>
        /// Unlike most wrappers, the fallback here is true, so this returns true whenever the
        /// library, the export or the delegate is unavailable, or when the call throws.
        /// </summary>
        public static bool isSentryCrashReportingEnabled(bool isProcessImpersonationNeeded = false)
        {
            FeatureFlagHelperMethods method = FeatureFlagHelperMethods.isSentryCrashReportingEnabled;
            bool defaultValue = true;
            try
            {
                if (!_isInitialized)
                {
                    Trace.TraceError("FeatureFlagHelper is not initialized.");
                    return defaultValue;
                }

                if (!_functions.TryGetValue(method, out IntPtr funcPtr))
                {
                    Trace.TraceError($"Function pointer for {method} was not found.");
                    return defaultValue;
                }

                var isFeatureMethod = Marshal.GetDelegateForFunctionPointer<Delegate_isSentryCrashReportingEnabled>(funcPtr);
                if (isFeatureMethod == null)
                {
                    Trace.TraceError($"Failed to get delegate for {method}.");
                    return defaultValue;
                }

                return isFeatureMethod.Invoke(isProcessImpersonationNeeded);
            }
            catch (Exception ex)
            {
                Trace.TraceError($"Exception while trying to execute function {method}: {ex}");
            }

            return defaultValue;
        }

        /// <summary>
        /// The status is the return value here, and the value is copied into a caller-supplied
        /// UTF-16 buffer whose capacity in characters is passed as FlagValSize.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate FEATURE_FLAG_STATUS Delegate_getFeatureFlagStringValue([In][MarshalAs(UnmanagedType.LPWStr)] StringBuilder strFlagKey, [Out][MarshalAs(UnmanagedType.LPWStr)] StringBuilder strFlagVal, int FlagValSize);

        /// <summary>
        /// found is cleared first and set only when the native call returns FLAG_FOUND. Whatever
        /// the native side left in the buffer is returned either way, which for an absent flag may
        /// be an empty string.
        /// </summary>
        public static string getFeatureFlagStringValue(string strFeatureKey, ref bool found)
        {
            FeatureFlagHelperMethods method = FeatureFlagHelperMethods.getFeatureFlagStringValue;
            string defaultValue = string.Empty;
            found = false;
            try
            {
                if (!_isInitialized)
                {
                    Trace.TraceError("FeatureFlagHelper is not initialized.");
                    return defaultValue;
                }

                if (!_functions.TryGetValue(method, out IntPtr funcPtr))
                {
                    Trace.TraceError($"Function pointer for {method} was not found.");
                    return defaultValue;
                }

                var isFeatureMethod = Marshal.GetDelegateForFunctionPointer<Delegate_getFeatureFlagStringValue>(funcPtr);
                if (isFeatureMethod == null)
                {
                    Trace.TraceError($"Failed to get delegate for {method}.");
                    return defaultValue;
                }

                // A 256-character buffer is allocated and the same number is passed as its size.
                // The native side must respect that limit, and a longer flag value comes back
                // truncated or not at all, depending on the native code.
                int size = 256;
                StringBuilder strFlagVal = new StringBuilder(size);
                // The [Out] attribute on the StringBuilder parameter is what copies the native
                // text back into strFlagVal after the call.
                found = (isFeatureMethod.Invoke(new StringBuilder(strFeatureKey), strFlagVal, size) == FEATURE_FLAG_STATUS.FLAG_FOUND);
                return strFlagVal.ToString();
            }
            catch (Exception ex)
            {
                Trace.TraceError($"Exception while trying to execute function {method}: {ex}");
            }

            return defaultValue;
        }

        /// <summary>
        /// Besides the key and status, this takes a BOOL and an opaque handle that are both passed
        /// straight through; the wrapper's defaults are false and a zero handle.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int Delegate_getFeatureFlagDwordValue([In][MarshalAs(UnmanagedType.LPWStr)] StringBuilder strFlagKey, ref FEATURE_FLAG_STATUS FeatureFlagStatus, [In][MarshalAs(UnmanagedType.Bool)] bool isProcessImpersonationNeeded, IntPtr hSessionToken);

        /// <summary>
        /// Returns the native integer and sets found from the status. Every failure path returns 0
        /// with found false, so a caller that needs to tell a real 0 from an unreadable value must
        /// check found.
        /// </summary>
        public static int getFeatureFlagDwordValue(string strFeatureKey, ref bool found, bool isProcessImpersonationNeeded = false, IntPtr hSessionToken = 0)
        {
            FeatureFlagHelperMethods method = FeatureFlagHelperMethods.getFeatureFlagDwordValue;
            int defaultValue = 0;
            found = false;
            try
            {
                if (!_isInitialized)
                {
                    Trace.TraceError("FeatureFlagHelper is not initialized.");
                    return defaultValue;
                }

                if (!_functions.TryGetValue(method, out IntPtr funcPtr))
                {
                    Trace.TraceError($"Function pointer for {method} was not found.");
                    return defaultValue;
                }

                var isFeatureMethod = Marshal.GetDelegateForFunctionPointer<Delegate_getFeatureFlagDwordValue>(funcPtr);
                if (isFeatureMethod == null)
                {
                    Trace.TraceError($"Failed to get delegate for {method}.");
                    return defaultValue;
                }

                // Preset to not found for the same reason as in isFeatureEnabled: only an explicit
                // FLAG_FOUND from the native side sets found.
                FEATURE_FLAG_STATUS status = FEATURE_FLAG_STATUS.FLAG_NOTFOUND;
                int result = isFeatureMethod.Invoke(new StringBuilder(strFeatureKey), ref status, isProcessImpersonationNeeded, hSessionToken);
                found = status == FEATURE_FLAG_STATUS.FLAG_FOUND;
                return result;
            }
            catch (Exception ex)
            {
                Trace.TraceError($"Exception while trying to execute function {method}: {ex}");
            }

            return defaultValue;
        }


        /// <summary>
        /// Returns a plain integer with no found flag, so the caller cannot tell a native 0 from
        /// the fallback.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int Delegate_GetUpdaterChannelingConfig([In][MarshalAs(UnmanagedType.Bool)] bool isProcessImpersonationNeeded);

        /// <summary>
        /// The fallback is 0 for any failure before or during the call; the argument is passed to
        /// the native side unchanged.
        /// </summary>
        public static int GetUpdaterChannelingConfig(bool isProcessImpersonationNeeded = false)
        {
            FeatureFlagHelperMethods method = FeatureFlagHelperMethods.GetUpdaterChannelingConfig;
            int defaultValue = 0;

            try
            {
                if (!_isInitialized)
                {
                    Trace.TraceError("FeatureFlagHelper is not initialized.");
                    return defaultValue;
                }

                if (!_functions.TryGetValue(method, out IntPtr funcPtr))
                {
                    Trace.TraceError($"Function pointer for {method} was not found.");
                    return defaultValue;
                }

                var isFeatureMethod = Marshal.GetDelegateForFunctionPointer<Delegate_GetUpdaterChannelingConfig>(funcPtr);
                if (isFeatureMethod == null)
                {
                    Trace.TraceError($"Failed to get delegate for {method}.");
                    return defaultValue;
                }

                return isFeatureMethod.Invoke(isProcessImpersonationNeeded);
            }
            catch (Exception ex)
            {
                Trace.TraceError($"Exception while trying to execute function {method}: {ex}");
            }

            return defaultValue;
        }


        /// <summary>
        /// Same shape as the other single-BOOL exports: one argument passed through and a Win32
        /// BOOL result.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private delegate bool Delegate_isSilentAutoUpdateEnabled([In][MarshalAs(UnmanagedType.Bool)] bool isProcessImpersonationNeeded);

        /// <summary>
        /// The fallback is false, so an unavailable library reads as this flag being off.
        /// </summary>
        public static bool isSilentAutoUpdateEnabled(bool isProcessImpersonationNeeded = false)
        {
            FeatureFlagHelperMethods method = FeatureFlagHelperMethods.isSilentAutoUpdateEnabled;
            bool defaultValue = false;

            try
            {
                if (!_isInitialized)
                {
                    Trace.TraceError("FeatureFlagHelper is not initialized.");
                    return defaultValue;
                }

                if (!_functions.TryGetValue(method, out IntPtr funcPtr))
                {
                    Trace.TraceError($"Function pointer for {method} was not found.");
                    return defaultValue;
                }

                var isFeatureMethod = Marshal.GetDelegateForFunctionPointer<Delegate_isSilentAutoUpdateEnabled>(funcPtr);
                if (isFeatureMethod == null)
                {
                    Trace.TraceError($"Failed to get delegate for {method}.");
                    return defaultValue;
                }

                return isFeatureMethod.Invoke(isProcessImpersonationNeeded);
            }
            catch (Exception ex)
            {
                Trace.TraceError($"Exception while trying to execute function {method}: {ex}");
            }

            return defaultValue;
        }

        /// <summary>
        /// The native side receives the id count, an array of UTF-16 string pointers and an output
        /// array of 4-byte BOOLs of the same length. It must write at most pluginCount entries.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate void Delegate_getPluginsFeatureFlagStatusForCsharp(
        int pluginCount,
        [In][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr)] string[] pluginIds,
        [Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.Bool)] bool[] pluginStatus,
        [In][MarshalAs(UnmanagedType.Bool)] bool isProcessImpersonationNeeded);

        /// <summary>
        /// Fills the caller's dictionary with one status per plugin id. A null or empty list
        /// replaces it with a new empty dictionary. Otherwise every id starts as true, and the
        /// statuses are overwritten only after a successful native call. For example, ids ["a","b"]
        /// with native output [true,false] give {a: true, b: false}, while an uninitialized library
        /// leaves {a: true, b: true}.
        /// </summary>
        public static void GetPluginsFeatureFlagStatus(List<string> pluginIds, ref Dictionary<string, bool> dictOfPlugins, bool isProcessImpersonationNeeded = true)
        {
            FeatureFlagHelperMethods method = FeatureFlagHelperMethods.getPluginsFeatureFlagStatusForCsharp;
            if (pluginIds == null || pluginIds.Count == 0)
            {
                Trace.TraceError($"No plugin Ids were provided to {method}.");
                dictOfPlugins = new Dictionary<string, bool>();
                return;
            }

            // ToDictionary runs before the try block, so duplicate ids throw an ArgumentException
            // and a null id throws an ArgumentNullException directly to the caller.
            Dictionary<string, bool> defaultMap = pluginIds.ToDictionary(pluginId => pluginId, pluginId => true);
            // The ref parameter receives this map before any native work, so every later early
            // return leaves all ids as true.
            dictOfPlugins = defaultMap;

            try
            {
                if (!_isInitialized)
                {
                    Trace.TraceError("FeatureFlagHelper is not initialized.");
                    return;
                }

                if (!_functions.TryGetValue(method, out IntPtr funcPtr))
                {
                    Trace.TraceError($"Function pointer for {method} was not found.");
                    return;
                }

                var pluginCount = pluginIds.Count;
                // Sized from the id count; the native side writes into it, and the [Out]
                // marshalling copies the values back after the call.
                bool[] pluginStatus = new bool[pluginCount];
                var getPluginsFeatureFlagStatusMethod = Marshal.GetDelegateForFunctionPointer<Delegate_getPluginsFeatureFlagStatusForCsharp>(funcPtr);
                if (getPluginsFeatureFlagStatusMethod == null)
                {
                    Trace.TraceError($"Failed to get delegate for {method}.");
                    return;
                }

                // ToArray keeps the array order equal to the list order. That is what lets index i
                // of pluginStatus be matched back to pluginIds[i] in the loop below.
                getPluginsFeatureFlagStatusMethod.Invoke(pluginCount, pluginIds.ToArray(), pluginStatus, isProcessImpersonationNeeded);
                for (int i = 0; i < pluginCount; i++)
                {
                    string pluginId = pluginIds[i];
                    bool status = pluginStatus[i];
                    // The loop writes into the same dictionary instance that the caller already
                    // received.
                    dictOfPlugins[pluginId] = status;
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError($"Exception while trying to execute function {method}: {ex}");
                // An exception from the native call happens before the loop, so the caller's map
                // still holds true for every id.
                dictOfPlugins = defaultMap;
            }
        }


        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int Delegate_GetSelectedUpdaterChannelFromLD([In][MarshalAs(UnmanagedType.Bool)] bool isProcessImpersonationNeeded);

        /// <summary>
        /// The fallback here is 1, not 0, for any failure before or during the call; a native
        /// result is returned unchanged.
        /// </summary>
        public static int GetSelectedUpdaterChannelFromLD(bool isProcessImpersonationNeeded = false)
        {
            FeatureFlagHelperMethods method = FeatureFlagHelperMethods.GetSelectedUpdaterChannelFromLD;
            int defaultValue = 1;

            try
            {
                if (!_isInitialized)
                {
                    Trace.TraceError("FeatureFlagHelper is not initialized.");
                    return defaultValue;
                }

                if (!_functions.TryGetValue(method, out IntPtr funcPtr))
                {
                    Trace.TraceError($"Function pointer for {method} was not found.");
                    return defaultValue;
                }

                var isFeatureMethod = Marshal.GetDelegateForFunctionPointer<Delegate_GetSelectedUpdaterChannelFromLD>(funcPtr);
                if (isFeatureMethod == null)
                {
                    Trace.TraceError($"Failed to get delegate for {method}.");
                    return defaultValue;
                }

                return isFeatureMethod.Invoke(isProcessImpersonationNeeded);
            }
            catch (Exception ex)
            {
                Trace.TraceError($"Exception while trying to execute function {method}: {ex}");
            }

            return defaultValue;
        }


        /// <summary>
        /// Parameterless export with no return value, so the wrapper has nothing to fall back to
        /// and reports failure only through Trace.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate void Delegate_useCEBFeatureFlags();

        /// <summary>
        /// Calls the native function once if it is available. Failures are logged and swallowed,
        /// and nothing reports back whether the call happened.
        /// </summary>
        public static void useCEBFeatureFlags()
        {
            FeatureFlagHelperMethods method = FeatureFlagHelperMethods.useCEBFeatureFlags;

            try
            {
                if (!_isInitialized)
                {
                    Trace.TraceError("FeatureFlagHelper is not initialized.");
                    return;
                }

                if (!_functions.TryGetValue(method, out IntPtr funcPtr))
                {
                    Trace.TraceError($"Function pointer for {method} was not found.");
                    return;
                }

                var isFeatureMethod = Marshal.GetDelegateForFunctionPointer<Delegate_useCEBFeatureFlags>(funcPtr);
                if (isFeatureMethod == null)
                {
                    Trace.TraceError($"Failed to get delegate for {method}.");
                    return;
                }

                isFeatureMethod.Invoke();
            }
            catch (Exception ex)
            {
                Trace.TraceError($"Exception while trying to execute function {method}: {ex}");
            }
        }


        /// <summary>
        /// Single BOOL argument passed through, with a Win32 BOOL result.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private delegate bool Delegate_isAutoUpdateV2Enabled([In][MarshalAs(UnmanagedType.Bool)] bool isProcessImpersonationNeeded);

        /// <summary>
        /// The fallback is false whenever the library, the export or the delegate is missing, or
        /// the call throws.
        /// </summary>
        public static bool isAutoUpdateV2Enabled(bool isProcessImpersonationNeeded = false)
        {
            FeatureFlagHelperMethods method = FeatureFlagHelperMethods.isAutoUpdateV2Enabled;
            bool defaultValue = false;

            try
            {
                if (!_isInitialized)
                {
                    Trace.TraceError("FeatureFlagHelper is not initialized.");
                    return defaultValue;
                }

                if (!_functions.TryGetValue(method, out IntPtr funcPtr))
                {
                    Trace.TraceError($"Function pointer for {method} was not found.");
                    return defaultValue;
                }

                var isFeatureMethod = Marshal.GetDelegateForFunctionPointer<Delegate_isAutoUpdateV2Enabled>(funcPtr);
                if (isFeatureMethod == null)
                {
                    Trace.TraceError($"Failed to get delegate for {method}.");
                    return defaultValue;
                }

                return isFeatureMethod.Invoke(isProcessImpersonationNeeded);
            }
            catch (Exception ex)
            {
                Trace.TraceError($"Exception while trying to execute function {method}: {ex}");
            }

            return defaultValue;
        }

        /// <summary>
        /// Takes a BOOL and an opaque handle, both passed to the native side unchanged.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private delegate bool Delegate_isAotLogCollectionEnabled(
            [MarshalAs(UnmanagedType.Bool)] bool isProcessImpersonationNeeded,
            IntPtr hSessionToken);

        /// <summary>
        /// The handle defaults to zero and the BOOL to false. Any failure returns false.
        /// </summary>
        public static bool isAotLogCollectionEnabled(bool isProcessImpersonationNeeded = false, IntPtr hSessionToken = 0)
        {
            FeatureFlagHelperMethods method = FeatureFlagHelperMethods.isAotLogCollectionEnabled;
            bool defaultValue = false;

            try
            {
                if (!_isInitialized)
                {
                    Trace.TraceError("FeatureFlagHelper is not initialized.");
                    return defaultValue;
                }

                if (!_functions.TryGetValue(method, out IntPtr funcPtr))
                {
                    Trace.TraceError($"Function pointer for {method} was not found.");
                    return defaultValue;
                }

                var isFeatureMethod = Marshal.GetDelegateForFunctionPointer<Delegate_isAotLogCollectionEnabled>(funcPtr);
                if (isFeatureMethod == null)
                {
                    Trace.TraceError($"Failed to get delegate for {method}.");
                    return defaultValue;
                }

                return isFeatureMethod.Invoke(isProcessImpersonationNeeded, hSessionToken);
            }
            catch (Exception ex)
            {
                Trace.TraceError($"Exception while trying to execute function {method}: {ex}");
            }

            return defaultValue;
        }

        /// <summary>
        /// The flag name is marshalled as a managed string in UTF-16, input only. The BOOL
        /// parameter has no explicit attribute, so delegate marshalling uses its default 4-byte
        /// Win32 BOOL.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private delegate bool Delegate_IsFeatureFlagEnabled(
            [In][MarshalAs(UnmanagedType.LPWStr)] string flagName,
            bool bIsProcessImpersonationNeeded,
            IntPtr hSessionToken);

        /// <summary>
        /// Returns the native boolean for the named flag with no found indicator, so an absent flag
        /// and an unavailable library both read as false unless the native side says otherwise.
        /// </summary>
        public static bool IsFeatureFlagEnabled(string flagName, bool bIsProcessImpersonationNeeded = false, IntPtr hSessionToken = 0)
        {
            FeatureFlagHelperMethods method = FeatureFlagHelperMethods.IsFeatureFlagEnabled;
            bool defaultValue = false;
            try
            {
                if (!_isInitialized)
                {
                    Trace.TraceError("FeatureFlagHelper is not initialized.");
                    return defaultValue;
                }

                if (!_functions.TryGetValue(method, out IntPtr funcPtr))
                {
                    Trace.TraceError($"Function pointer for {method} was not found.");
                    return defaultValue;
                }

                var isFeatureMethod = Marshal.GetDelegateForFunctionPointer<Delegate_IsFeatureFlagEnabled>(funcPtr);
                if (isFeatureMethod == null)
                {
                    Trace.TraceError($"Failed to get delegate for {method}.");
                    return defaultValue;
                }

                return isFeatureMethod.Invoke(flagName, bIsProcessImpersonationNeeded, hSessionToken);
            }
            catch (Exception ex)
            {
                Trace.TraceError($"Exception while trying to execute function {method}: {ex}");
            }

            return defaultValue;
        }

        /// <summary>
        /// Returns an unsigned 32-bit value directly, with no separate status.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate uint Delegate_GetFeatureFlagDword(
            [In][MarshalAs(UnmanagedType.LPWStr)] string flagName,
            bool bIsProcessImpersonationNeeded,
            IntPtr hSessionToken);

        /// <summary>
        /// Returns 0 on every failure path, which the caller cannot tell apart from a native 0.
        /// </summary>
        public static uint GetFeatureFlagDword(string flagName, bool bIsProcessImpersonationNeeded = false, IntPtr hSessionToken = 0)
        {
            FeatureFlagHelperMethods method = FeatureFlagHelperMethods.GetFeatureFlagDword;
            uint defaultValue = 0;

            try
            {
                if (!_isInitialized)
                {
                    Trace.TraceError("FeatureFlagHelper is not initialized.");
                    return defaultValue;
                }

                if (!_functions.TryGetValue(method, out IntPtr funcPtr))
                {
                    Trace.TraceError($"Function pointer for {method} was not found.");
                    return defaultValue;
                }

                var getFeatureFlagDwordMethod = Marshal.GetDelegateForFunctionPointer<Delegate_GetFeatureFlagDword>(funcPtr);
                if (getFeatureFlagDwordMethod == null)
                {
                    Trace.TraceError($"Failed to get delegate for {method}.");
                    return defaultValue;
                }

                return getFeatureFlagDwordMethod.Invoke(flagName, bIsProcessImpersonationNeeded, hSessionToken);
            }
            catch (Exception ex)
            {
                Trace.TraceError($"Exception while trying to execute function {method}: {ex}");
            }

            return defaultValue;
        }

        /// <summary>
        /// The native side writes the value into a caller-sized UTF-16 buffer and returns an
        /// integer status, where 0 is treated as success.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int Delegate_GetFeatureFlagString(
            [In][MarshalAs(UnmanagedType.LPWStr)] string flagName,
            [MarshalAs(UnmanagedType.LPWStr)] StringBuilder pstrFlagValue,
            int iFlagValueBuffSize,
            bool bIsProcessImpersonationNeeded,
            IntPtr hSessionToken);

        /// <summary>
        /// The string is returned only when the native call returns 0; any other status yields an
        /// empty string. For example, bufferSize 260 allocates a 260-character buffer and passes
        /// 260 as its size. A negative bufferSize makes the StringBuilder constructor throw, and
        /// the catch turns that into an empty string.
        /// </summary>
        public static string GetFeatureFlagString(string flagName, int bufferSize = 260, bool isProcessImpersonationNeeded = false, IntPtr hSessionToken = 0)
        {
            FeatureFlagHelperMethods method = FeatureFlagHelperMethods.GetFeatureFlagString;
            string defaultValue = string.Empty;

            try
            {
                if (!_isInitialized)
                {
                    Trace.TraceError("FeatureFlagHelper is not initialized.");
                    return defaultValue;
                }

                if (!_functions.TryGetValue(method, out IntPtr funcPtr))
                {
                    Trace.TraceError($"Function pointer for {method} was not found.");
                    return defaultValue;
                }

                var getFeatureFlagStringMethod = Marshal.GetDelegateForFunctionPointer<Delegate_GetFeatureFlagString>(funcPtr);
                if (getFeatureFlagStringMethod == null)
                {
                    Trace.TraceError($"Failed to get delegate for {method}.");
                    return defaultValue;
                }

                // The capacity is passed alongside the buffer so the native side knows how many
                // characters it may write; its contents are copied back through the default
                // StringBuilder marshalling.
                StringBuilder sb = new StringBuilder(bufferSize);
                return getFeatureFlagStringMethod.Invoke(flagName, sb, bufferSize, isProcessImpersonationNeeded, hSessionToken) == 0 ? sb.ToString() : defaultValue;
            }
            catch (Exception ex)
            {
                Trace.TraceError($"Exception while trying to execute function {method}: {ex}");
            }

            return defaultValue;
        }
    }
}
