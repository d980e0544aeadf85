/*
 * Holds the fixed vocabulary for analytics reporting: category, action and label names,
 * custom-dimension and property keys, some value strings, plus registry key paths, library file
 * names, entry-name strings and a mutex name. The class has no methods and no instance state, so
 * every member is read through the class name. Most members are public static fields, read when
 * used; the ones declared const are copied into each calling assembly at compile time, so a
 * changed const only reaches callers once they are rebuilt. Ordinal string comparison treats each
 * value as exact text, so the mix of snake_case, camelCase and capitalised forms below must be
 * kept as written.
 */
namespace Analytics
{
    /// <summary>
    /// Non-static class with only static members: new CtxAnalyticsConst() compiles, but the
    /// instance carries nothing, so every member is reached through the type name.
    /// </summary>
    public class CtxAnalyticsConst
    {
        /// <summary>
        /// Property keys in this first block are const, so their text is fixed in callers at build
        /// time; the later PROPERTIES_ fields starting with PROPERTIES_TRANSACTION_ID are static
        /// fields instead and are read when used.
        /// </summary>
        public const string PROPERTIES_APP_VERSION = "app_version";
        public const string PROPERTIES_STORE_ID = "store_id";
        public const string PROPERTIES_STORE_URL = "store_url";
        public const string PROPERTIES_STORE_USERNAME = "store_username";
        public const string PROPERTIES_SAMPLING_RATE = "sampling_rate";
        /// <summary>
        /// Keys switch here from snake_case to camelCase; correlationId, failureCode and gatewayUrl
        /// only match an ordinal comparison when spelled with exactly this casing.
        /// </summary>
        public const string PROPERTIES_CORRELATION_ID = "correlationId";
        public const string PROPERTIES_FAILURECODE = "failureCode";
        public const string PROPERTIES_GATEWAY_URL = "gatewayUrl";

        /// <summary>
        /// Category names begin here. As static non-const fields they work anywhere a string value
        /// is accepted, but not where C# demands a constant, such as a switch case label or an
        /// attribute argument.
        /// </summary>
        public static string CATEGORY_DEVICE_PROPERTIES = "device_properties";
        public static string CATEGORY_STORE = "store";
        public static string CATEGORY_APPLICATION = "application";
        public static string CATEGORY_HDX_SESSION = "hdx_session";
        public static string CATEGORY_CWA_USAGE = "cwa_usage";
        public static string CATEGORY_INSTALL = "install";
        /// <summary>
        /// Account and Session are capitalised while the neighbouring categories are lower-case, so
        /// an ordinal comparison with "account" or "session" does not match.
        /// </summary>
        public static string CATEGORY_ACCOUNT = "Account";
        public static string CATEGORY_SESSION = "Session";
        public static string CATEGORY_CONNECTIONLEASE = "connectionleasing";
        public static string CATEGORY_ADD_ACCOUNT = "add_account";
        public static string CATEGORY_ACCOUNT_MIGRATION = "account_migration";
        public static string CATEGORY_DISCOVER_LOCAL_APP = "discover_local_app";
        public static string CATEGORY_JUMPLIST = "jumplist";
        public static string CATEGORY_STARTMENU_ACTION = "startmenu_action";
        public static string CATEGORY_AUTOUPDATE = "autoupdate";
        public static string CATEGORY_STOREBROWSE = "storebrowse";
        public static string CATEGORY_PERFORMANCE = "performance";
        public static string CATEGORY_SESSION_FAILURE = "session_failure";
        public static string CATEGORY_WEB_TO_NATIVE_ACCOUNT = "web_to_native_account";
        public static string CATEGORY_OBROTRO_ENDPOINT_RECORDING = "obrotro_endpoint_recording";
        public static string CATEGORY_INSPECT_CONNECTION = "inspect_connection";

        /// <summary>
        /// Path to CWA registry
        /// </summary>

        public const string CWARegistryLocationX64 = @"Software\Wow6432Node\Obrotro\Install\ICA Client";

        /// <summary>
        /// Relative subkey path with no hive, so the caller picks the root key. The x64 variant
        /// above is the same path with Wow6432Node inserted after Software, which is where 64-bit
        /// Windows keeps keys written by 32-bit programs. The verbatim @ strings keep each
        /// backslash single.
        /// </summary>
        public const string CWARegistryLocationX86 = @"Software\Obrotro\Install\ICA Client";

        /// <summary>
        /// A single name with no backslashes, unlike the two key paths above; as a const it is
        /// inlined into callers.
        /// </summary>
        public const string CWALaunchLocation = "InstallFolder";

        /// <summary>
        /// The leading backslash suits plain concatenation onto a folder with no trailing
        /// separator: "C:\Dir" + this gives "C:\Dir\AnalyticsInterface.dll". Path.Combine treats it
        /// as rooted, so Path.Combine(folder, this) returns "\AnalyticsInterface.dll" on its own
        /// and drops the folder.
        /// </summary>
        public const string AnalyticsLibName = @"\AnalyticsInterface.dll";

        /// <summary>
        /// Same file name as above, one level down in a Receiver folder. With no leading backslash
        /// it suits Path.Combine: Path.Combine(@"C:\Dir", this) gives
        /// C:\Dir\Receiver\AnalyticsInterface.dll, whereas plain concatenation only works if the
        /// folder already ends in a separator.
        /// </summary>
        public const string AnalyticsLibNameInReceiver = @"Receiver\AnalyticsInterface.dll";

        /// <summary>
        /// Action names begin here. Most are lower-case snake_case, with the exceptions noted
        /// further down.
        /// </summary>
        public static string ACTION_NET_VERSION = "netversion";
        public static string ACTION_MODEL = "model";
        public static string ACTION_CLOUD_STORE = "cloud";
        public static string ACTION_ON_PREM_STORE = "on_prem";
        public static string ACTION_SOURCE_OF_LAUNCH = "source_of_launch";
        public static string ACTION_CWA_LOGON_USAGE = "cwa_logon_usage";
        public static string ACTION_CWA_AUTO_ENROLL_USAGE = "cwa_auto_enroll_usage";
        public static string ACTION_GET_LOCAL_APP_COUNT = "get_local_app_count";
        public static string ACTION_GET_LOCAL_APP_WHITELIST = "get_local_app_whitelist";
        public static string ACTION_LAUNCH_LOCAL_APP = "launch_local_app";
        public static string ACTION_INSTALL_CITRIXRECEIVERUPDATER = "obrotro_receiver_updater";
        public static string ACTION_INSTALL_UPDATERSERVICE = "updater_service";
        /// <summary>
        /// Logon, Printing and Termination are capitalised, and TelemetryLaunch and IcaFileDownload
        /// further down are PascalCase, so these differ from the snake_case actions around them and
        /// must keep their exact spelling.
        /// </summary>
        public static string ACTION_LOGON = "Logon";
        public static string ACTION_PRINTING = "Printing";
        public static string ACTION_TERMINATION = "Termination";
        /// <summary>
        /// Three outcomes of one operation, each encoded as its own action name, unlike LABEL_PASS
        /// and LABEL_FAIL below, which carry pass and fail as labels.
        /// </summary>
        public static string ACTION_CLSYNC_PASS = "clsync_pass";
        public static string ACTION_CLSYNC_PARTIAL = "clsync_partial";
        public static string ACTION_CLSYNC_FAIL = "clsync_fail";
        public static string ACTION_OFFLINEBANNER_REASON = "offline_banner_reason";
        public static string ACTION_TELEMETRYLAUNCH = "TelemetryLaunch";
        public static string ACTION_LEASE_CALLHOME_REQUEST = "lease_callhome_request";
        public static string ACTION_LEASE_PROPERTIES_REQUEST = "lease_properties_request";
        public static string ACTION_LEASESERVICE_ENDPOINT = "leaseservice_endpoint";
        public static string ACTION_LEASESYNCSERVICE_ENDPOINT = "leasesyncservice_endpoint";
        public static string ACTION_CONFIG_FTU_EMAIL = "config_ftu_email";
        public static string ACTION_CONFIG_FTU_URL = "config_ftu_url";
        public static string ACTION_ICA_FILE_DOWNLOAD = "IcaFileDownload";
        public static string ACTION_ACCOUNT_MIGRATION_PAGE = "account_migration_page";
        public static string ACTION_ACCOUNT_MIGRATION_STATUS = "account_migration_status";
        public static string ACTION_ACCOUNT_MIGRATION_STORE_REMOVED = "account_migration_store_removed";
        public static string ACTION_ACCOUNT_MIGRATION_STORE_SWITCHED = "account_migration_store_switched";
        public static string ACTION_JUMPLIST_APP_CLICK = "jumplist_app_click";
        public static string ACTION_JUMPLIST_DESKTOP_CLICK = "jumplist_desktop_click";
        public static string ACTION_JUMPLIST_FILE_CLICK = "jumplist_file_click";
        public static string ACTION_STARTMENU_ACTION_CLICK = "startmenu_action_click";
        public static string ACTION_AUTOUPDATE_NOTIFICATION_SOURCE = "autoupdate_notification_source";
        public static string ACTION_AUTOUPDATE_RESULT = "autoupdate_result";
        public static string ACTION_STOREBROWSE_CMD = "storebrowse_cmd";
        public static string ACTION_STOREBROWSE_LAUNCH_CMD = "storebrowse_launch_cmd";
        public static string ACTION_HDX_SESSION_RECONNECTION = "hdx_session_reconnection";
        public static string ACTION_CWA_FTU = "cwa_ftu";

        /// <summary>
        /// Three separate action names for the login-needed, login-not-needed and
        /// token-refresh-needed outcomes, sharing one prefix.
        /// </summary>
        public static string ACTION_CWA_RTU_LOGIN_NEEDED = "cwa_rtu_login_needed";
        public static string ACTION_CWA_RTU_LOGIN_NOT_NEEDED = "cwa_rtu_login_not_needed";
        public static string ACTION_CWA_RTU_TOKEN_REFRESH_NEEDED = "cwa_rtu_token_refresh_needed";
        public static string ACTION_QUICK_LAUNCH = "quick_launch";
        public static string ACTION_DESKTOPVIEWER_POWERSAVINGMODE = "desktopviewer_powersavingmode";
        public static string ACTION_AADSSO = "aad_sso";
        public static string ACTION_CLINITIATELOGOFF = "cl_initiate_logoff";
        public static string ACTION_ICALAUNCH_FAILURE = "icalaunch_failure";
        public static string ACTION_SAASAPPLAUNCH_FAILURE = "saas_app_launch_failure";

        /// <summary>
        /// Lower-case text forms. bool.ToString() yields "True" and "False", so converting a bool
        /// directly does not produce these values.
        /// </summary>
        public static string TRUE = "true";
        public static string FALSE = "false";
        public static string EMPTY = "";

        /// <summary>
        /// Labels begin here. Each value keeps only the part after the LABEL_LAUNCH_FROM_ prefix;
        /// for example, LABEL_LAUNCH_FROM_SSP_CMD holds just "ssp_cmd".
        /// </summary>
        public static string LABEL_LAUNCH_FROM_STARTMENU_SHORTCUT = "startmenu_shortcut";
        public static string LABEL_LAUNCH_FROM_DESKTOP_SHORTCUT = "desktop_shortcut";
        public static string LABEL_LAUNCH_FROM_SSP_UI = "ssp_ui";
        public static string LABEL_LAUNCH_FROM_SSP_CMD = "ssp_cmd";
        public static string LABEL_LAUNCH_FROM_FTA_CONTEXT_MENU = "fta_context_menu";
        public static string LABEL_USER_IS_ADMIN = "user_is_admin";
        public static string LABEL_USER_IS_NON_ADMIN = "user_is_non_admin";
        public static string LABEL_USER_CHOOSE_ENROLL = "choose_enroll";
        public static string LABEL_USER_ENROLL_SUCCESS = "enroll_success";
        /// <summary>
        /// "Not_Set" mixes capitals with an underscore, unlike the other labels.
        /// </summary>
        public static string LABEL_AUSTATUS_NOT_SET = "Not_Set";
        public static string LABEL_INSTALL_VALIDATION_FAILED = "install_validation_failed";
        /// <summary>
        /// Generic pass and fail labels. "fail" is not the "failed" used by several labels below,
        /// so the two never compare equal.
        /// </summary>
        public static string LABEL_PASS = "pass";
        public static string LABEL_FAIL = "fail";

        public static string LABEL_AUTHPROMPT_CANCELLED = "authprompt_cancelled";
        public static string LABEL_SERVER_TIMEOUT = "server_timeout";
        public static string LABEL_AUTHPROTOCOL_ERROR = "authprotocol_error";
        public static string LABEL_RECONNECT_CLICKED = "reconnect_clicked";
        public static string LABEL_REFRESH_CLICKED = "refresh_clicked";
        public static string LABEL_REACHABILITY_ERROR = "reachability_error";
        public static string LABEL_SERVER_ERROR = "server_error";
        public static string LABEL_USE_WORKSPACE_OFFLINE_CLICKED = "use_workspace_offline_clicked";
        /// <summary>
        /// Migration labels are bare words. "succeeded" and "failed" have the same text as
        /// LABEL_AU_SUCCEEDED and LABEL_AU_FAILED, and "failed" also equals
        /// LABEL_WEB_TO_NATIVE_ACCOUNT_FAILED, so label text alone cannot tell these outcomes
        /// apart.
        /// </summary>
        public static string LABEL_ACCOUNT_MIGRATION_ACCEPTED = "accepted";
        public static string LABEL_ACCOUNT_MIGRATION_SKIPPED = "skipped";
        public static string LABEL_ACCOUNT_MIGRATION_SUCCEEDED = "succeeded";
        public static string LABEL_ACCOUNT_MIGRATION_FAILED = "failed";
        public static string LABEL_ACCOUNT_MIGRATION_STORE_REMOVED = "storefront_account_removed";
        public static string LABEL_ACCOUNT_MIGRATION_STORE_SWITCHED = "store_switched";
        public static string LABEL_ALL_APPS = "all_apps";
        public static string LABEL_ALL_DESKTOPS = "all_desktops";
        public static string LABEL_AU_NOTIFICATION_FROM_SYSTRAY = "au_notification_from_systray";
        public static string LABEL_AU_NOTIFICATION_FROM_POLL_TIMEOUT = "au_notification_from_poll_timeout";
        public static string LABEL_WSC_ENABLED = "wsc_enabled";
        public static string LABEL_WSC_DISABLED = "wsc_disabled";
        public static string LABEL_RECONNECT = "reconnect";
        public static string LABEL_DONT_RECONNECT = "dont_reconnect";
        /// <summary>
        /// Separate fields with the same text as the migration labels above; changing one leaves
        /// the other as it is.
        /// </summary>
        public static string LABEL_AU_SUCCEEDED = "succeeded";
        public static string LABEL_AU_FAILED = "failed";
        public static string LABEL_SILENT_LAUNCH_INITIATED = "silent_launch_initiated";
        public static string LABEL_SILENT_SESSION_CONNECTED = "silent_session_connected";
        public static string LABEL_DISCONNECT_CLICKED = "disconnect_clicked";
        public static string LABEL_SIGNOUT_CLICKED = "signout_clicked";
        /// <summary>
        /// ADDED holds "success", not "added", so match this label by its value rather than by the
        /// wording of its field name.
        /// </summary>
        public static string LABEL_WEB_TO_NATIVE_ACCOUNT_ADDED = "success";
        public static string LABEL_WEB_TO_NATIVE_ACCOUNT_FAILED = "failed";
        public static string LABEL_WEB_TO_NATIVE_ACCOUNT_CANCELLED = "cancelled";
        public static string LABEL_WEB_TO_NATIVE_ACCOUNT_BLOCKED = "blocked";
        public static string LABEL_WEB_TO_NATIVE_ACCOUNT_SWITCHED = "switched";

        /// <summary>
        /// Starts with a capital D, unlike the other labels.
        /// </summary>
        public static string LABEL_AUTOUPDATE_DOWNLOAD_ERROR_INFO = "Download_error_info";

        /// <summary>
        /// Declared after the label block, but their position has no effect, since every member is
        /// reached by name.
        /// </summary>
        public static string ACTION_AUTOUPDATE_DOWNLOAD_FAILURE = "autoupdate_download_failure";
        public static string ACTION_AUTOUPDATE_DOWNLOAD_SUCCESS = "autoupdate_download_success";

        /// <summary>
        /// Custom-dimension keys begin here. CUSTOM_DIMENSION_STORE holds "is_store", so the field
        /// name and the key text differ.
        /// </summary>
        public static string CUSTOM_DIMENSION_STORE = "is_store";
        /// <summary>
        /// "app_version" is also the value of the const PROPERTIES_APP_VERSION: two separate
        /// fields, one const and one static, that hold equal text.
        /// </summary>
        public static string CUSTOM_DIMENSION_APP_VERSION = "app_version";
        public static string CUSTOM_DIMENSION_AUTO_UPDATE_MODE = "auto_update_mode";
        public static string CUSTOM_DIMENSION_AUTHENTICATIONSDKTYPE = "authenticationsdktype";
        public static string CUSTOM_DIMENSION_CLSYNC_FAILURE_REASON = "clsync_failure_reason";
        public static string CUSTOM_DIMENSION_NUMBER_OF_FILES_DOWNLOADED_PER_CLSYNCOP = "number_of_files_downloaded_per_clsyncop";
        public static string CUSTOM_DIMENSION_NUMBER_OF_FILES_FAILED_PER_CLSYNCOP = "number_of_files_failed_per_clsyncop";
        public static string CUSTOM_DIMENSION_NUMBER_OF_TOTAL_FILES_PER_CLSYNCOP = "number_of_total_files_per_clsyncop";
        public static string CUSTOM_DIMENSION_AVG_CLSYNCAPI_RESPONSE_TIME = "avg_clsyncapi_response_time";
        public static string CUSTOM_DIMENSION_CLSYNC_TIME = "clsync_time";
        public static string CUSTOM_DIMENSION_VSR = "vsr_status";
        public static string CUSTOM_DIMENSION_TELEMETRY_LAUNCH_ERROR_CODE = "telemetry_launch_error_code";
        public static string CUSTOM_DIMENSION_CONNECTIONLEASE_ENABLED = "connectionlease_enabled";
        public static string CUSTOM_DIMENSION_OS_TYPE = "os_type";
        public static string CUSTOM_DIMENSION_CLIENT_TYPE = "client_type";
        public static string CUSTOM_DIMENSION_USER_OID = "user_oid";
        public static string CUSTOM_DIMENSION_CLSYNC_STATUS_CODE = "clsync_status_code";
        public static string CUSTOM_DIMENSION_NUMBER_OF_CLSYNC_TRIGGERS = "number_of_clsync_triggers";
        public static string CUSTOM_DIMENSION_EXPIRED_LEASES = "expired_leases";
        public static string CUSTOM_DIMENSION_GETFILES_ENABLED = "getfiles_enabled";
        public static string CUSTOM_DIMENSION_FALLBACK_TO_GETFILE_ENABLED = "fallback_to_getfile_enabled";
        public static string CUSTOM_DIMENSION_ENDPOINT_DEVICE_ID = "endpoint_device_id";
        public static string CUSTOM_DIMENSION_IS_TOKENSAVING_ENABLED = "is_tokensaving_enabled";
        public static string CUSTOM_DIMENSION_CUSTOMER_ID = "customer_id";
        public static string CUSTOM_DIMENSION_APP_PROTECTION_ENABLED_TYPE = "app_protection_enabled_type";
        public static string CUSTOM_DIMENSION_APP_PROTECTION_ANTIDLLINJECTION_ENABLED = "app_protection_antidll_injection_enabled";
        public static string CUSTOM_DIMENSION_APP_CONFIG_SETTINGS_FETCHED = "app_config_settings_fetched";
        public static string CUSTOM_DIMENSION_CONFIG_URL = "config_url";
        public static string CUSTOM_DIMENSION_CUSTOM_PORTAL_URLS = "custom_portal_urls";
        public static string CUSTOM_DIMENSION_STORE_URLS = "store_urls";
        public static string CUSTOM_DIMENSION_GATEWAY_URLS = "gateway_urls";
        public static string CUSTOM_DIMENSION_INACTIVITYTIMEOUT_PER_STORE = "inactivitytimeout_per_store";
        public static string CUSTOM_DIMENSION_AUTOUPDATE_TYPE = "autoupdate_type";
        public static string CUSTOM_DIMENSION_AUTOUPDATE_COMPONENT_NAME = "autoupdate_component_name";
        public static string CUSTOM_DIMENSION_AUTOUPDATE_WAIT_TIME_FOR_INACTIVITY_IN_HRS = "autoupdate_wait_time_for_inactivity_in_hrs";
        public static string CUSTOM_DIMENSION_TRANSACTION_ID = "transaction_id";
        public static string CUSTOM_DIMENSION_WORKSPACE_URL = "workspace_url";
        public static string CUSTOM_DIMENSION_SESSION_LAUNCH_TYPE = "session_launch_type";
        public static string CUSTOM_DIMENSION_DESKTOP_LOCK_INFO = "desktop_lock_info";
        /// <summary>
        /// The key text carries neither the AUTOUPDATE nor the LOCK part of the field name.
        /// </summary>
        public static string CUSTOM_DIMENSION_AUTOUPDATE_LOCK_DOWNLOADING_COMPONENT = "downloading_component";
        /// <summary>
        /// "error_code" and "download_percentage" are generic keys with no autoupdate prefix in
        /// their text, so any other key spelled the same way is indistinguishable from them.
        /// </summary>
        public static string CUSTOM_DIMENSION_AUTOUPDATE_ERROR_CODE = "error_code";
        public static string CUSTOM_DIMENSION_AUTOUPDATE_DOWNLOAD_PERCENTAGE = "download_percentage";
        public static string CUSTOM_DIMENSION_AUTOUPDATE_USER_ACTIVE_REASON = "auto_update_user_active_reason";
        public static string CUSTOM_DIMENSION_APP_PROTECTION_FAILURE = "app_protection_failure";

        /// <summary>
        /// Value strings begin here. The three mode values differ only in their from_to pair; for
        /// example, ADMIN_TO_USER is "admin_to_user".
        /// </summary>
        public static string VALUE_AUTO_UPDATE_MODE_ADMIN_TO_ADMIN = "admin_to_admin";
        public static string VALUE_AUTO_UPDATE_MODE_ADMIN_TO_USER = "admin_to_user";
        public static string VALUE_AUTO_UPDATE_MODE_USER_TO_USER = "user_to_user";
        public static string VALUE_AUTHENTICATIONSDK_LITEVERSION = "authmanlite";
        public static string VALUE_AUTHENTICATIONSDK_FULLVERSION = "authmanager";
        /// <summary>
        /// These app-protection values are PascalCase, including the lower-case c in
        /// "AntiScreencaptureEnabled", unlike the snake_case values further down, so compare them
        /// with exact casing.
        /// </summary>
        public static string VALUE_APP_PROTECTION_NONE_ENABLED = "None";
        public static string VALUE_APP_PROTECTION_ANTI_SCREEN_CAPTURE_ENABLED = "AntiScreencaptureEnabled";
        public static string VALUE_APP_PROTECTION_ANTI_KEY_LOGGING_ENABLED = "AntiKeyLoggingEnabled";
        public static string VALUE_APP_PROTECTION_BOTH_ENABLED = "BothEnabled";
        public static string VALUE_APP_PROTECTION_GPO_NOT_CONFIGURED = "GPONotConfigured";

        public static string APP_NAME = "cwa_win";

        /// <summary>
        /// Both autoupdate type values keep the autoupdate_ prefix in their text, unlike the mode
        /// values above.
        /// </summary>
        public static string VALUE_AUTO_UPDATE_TYPE_MANUAL = "autoupdate_manual";
        public static string VALUE_AUTO_UPDATE_TYPE_SILENT = "autoupdate_silent";
        public static string VALUE_APP_PROTECTION_ASC_FAILED = "asc_failed";
        public static string VALUE_APP_PROTECTION_AKL_FAILED = "akl_failed";
        public static string VALUE_APP_PROTECTION_ANTI_DLL_FAILED = "anti_dll_failed";
        public static string VALUE_APP_PROTECTION_START_FAILED = "start_appp_failed";

        /// <summary>
        /// The only member that is not a string. Nothing in this class applies it, and as a static
        /// field it is read when used rather than inlined.
        /// </summary>
        public static int MAX_LENGTH = 256;

        /// <summary>
        /// Property keys resume here in camelCase, now as static fields rather than const like the
        /// block at the top, so they cannot serve as switch case labels.
        /// </summary>
        public static string PROPERTIES_TRANSACTION_ID = "transactionId";

        public static string PROPERTIES_SESSION_LAUNCH = "sessionLaunch";

        public static string PROPERTIES_COMPONENT = "component";

        public static string PROPERTIES_CODE = "code";

        public static string PROPERTIES_MESSAGE = "message";

        public static string PROPERTIES_TIME = "time";

        public static string PROPERTIES_LAUNCH_SOURCE = "launchSource";

        public static string PROPERTIES_INAPP_LAUNCH = "InApp";

        public static string PROPERTIES_TYPE = "type";

        public static string PROPERTIES_DESTINATION_COMPONENT = "destinationComponent";

        public static string PROPERTIES_USER_ID = "userId";

        public static string PROPERTIES_USER_SID = "userSID";

        public static string PROPERTIES_USER_SAM_ACCOUNT_NAME = "userSAMAccountName";

        public static string PROPERTIES_RESOURCE_ID = "resourceId";

        public static string PROPERTIES_SENDER_VERSION = "senderVersion";

        public static string PROPERTIES_SENDER_PLATFORM = "senderPlatform";

        public static string PROPERTIES_RESOURCE_NAME = "resourceName";

        public static string PROPERTIES_USER_UPN = "userUPN";

        public static string PROPERTIES_LAUNCH_TRIGGER = "launchTrigger";

        /// <summary>
        /// IsCloudStore, IsConnectionLeaseFolderPresent and LastClSyncCycleCompletedStatus are
        /// PascalCase, while the keys around them are camelCase.
        /// </summary>
        public static string PROPERTIES_IS_CLOUD_STORE = "IsCloudStore";

        public static string PROPERTIES_IS_CONNECTION_LEASE_FOLDER_PRESENT = "IsConnectionLeaseFolderPresent";

        public static string PROPERTIES_LAST_CLSYNC_CYCLE_COMPLETED_STATUS = "LastClSyncCycleCompletedStatus";

        public static string PROPERTIES_SHIELD_ENABLED = "shieldEnabled";

        public static string PROPERTIES_CL_SYNC_LAST_SUCCESS = "clSyncLastSuccess";

        public static string PROPERTIES_LAST_CLSYNC_TIME = "lastClSyncTime";

        public static string PROPERTIES_LAST_LOGGED_OUT_TIME = "lastLoggedOutTime";

        public static string PROPERTIES_IS_USER_LOGGED_IN = "isUserLoggedIn";

        public static string PROPERTIES_IS_CURRENT_STORE = "isCurrentStore";

        public static string PROPERTIES_RCG_ENABLED = "rcgEnabled";

        public static string PROPERTIES_AAD_ACCESSTOKEN_FETCHED = "aadAccessTokenFetched";

        /// <summary>
        /// Each value in this group equals its own field name character for character, so nameof on
        /// the field gives the same text; renaming a field alone leaves its string unchanged.
        /// </summary>
        public static string CtxAnalyticsLogEvent = "CtxAnalyticsLogEvent";

        public static string CtxAnalyticsLogEventSynchronous = "CtxAnalyticsLogEventSynchronous";

        public static string CtxAnalyticsLogEventWithCas = "CtxAnalyticsLogEventWithCas";

        public static string CtxAnalyticsSetProperty = "CtxAnalyticsSetProperty";

        public static string CtxAnalyticsSetCustomDimension = "CtxAnalyticsSetCustomDimension";

        public static string CtxAnalyticsLogEventWithProperties = "CtxAnalyticsLogEventWithProperties";

        /// <summary>
        /// Differs from CtxAnalyticsLogEventWithProperties only by the V2 suffix; the two strings
        /// exist side by side.
        /// </summary>
        public static string CtxAnalyticsLogEventWithPropertiesV2 = "CtxAnalyticsLogEventWithPropertiesV2";

        /// <summary>
        /// Also equal to its own field name, including the lower-case first letter.
        /// </summary>
        public static string getTAPDiscoveryInfo = "getTAPDiscoveryInfo";
        public static string ACTION_ADD_ACCOUNT_FROM_WEB_TO_NATIVE = "add_account_from_web_to_native";
        /// <summary>
        /// const, so the text is fixed in every caller at build time. If passed as a
        /// System.Threading.Mutex name, the lack of a Global\ prefix puts it in the session-local
        /// namespace, so processes in other sessions get a different mutex.
        /// </summary>
        public const string TOKENFILE_PROTECTOR_MUTEX = "CtxTokenFileProtectorMutex";

        public static string ACTION_RECORDING = "recording";

        // Authmanager events
        public static string ACTION_AUTHMANAGER_LAUNCH = "authmanager_launch";
        public static string ACTION_CWA_LAUNCH = "cwa_launch";

        /// <summary>
        /// Display, click and resolve stages as three separate action names that share one prefix.
        /// </summary>
        public static string ACTION_INSPECT_CONNECTION_FIX_DISPLAY = "inspect_connection_fix_display";
        public static string ACTION_INSPECT_CONNECTION_FIX_CLICK = "inspect_connection_fix_click";
        public static string ACTION_INSPECT_CONNECTION_FIX_RESOLVE = "inspect_connection_fix_resolve";

        // CEB uninstall analytics
        public static string ACTION_CEB_UNINSTALL_CONTEXT = "ceb_uninstall_context";
        /// <summary>
        /// Reason labels keep only the part after the prefix; for example,
        /// LABEL_CEB_UNINSTALL_REASON_CMDLINE holds "cmdline".
        /// </summary>
        public static string LABEL_CEB_UNINSTALL_REASON_POLICY_GACS = "policy_gacs";
        public static string LABEL_CEB_UNINSTALL_REASON_POLICY_GPO = "policy_gpo";
        public static string LABEL_CEB_UNINSTALL_REASON_CMDLINE = "cmdline";
        public static string LABEL_CEB_UNINSTALL_REASON_INACTIVITY = "inactivity";
        public static string LABEL_CEB_UNINSTALL_SCOPE_ADMIN = "admin";
        public static string LABEL_CEB_UNINSTALL_SCOPE_USER = "user";
        /// <summary>
        /// "success" has the same text as LABEL_WEB_TO_NATIVE_ACCOUNT_ADDED, while "failure"
        /// differs from both "fail" and "failed" above.
        /// </summary>
        public static string LABEL_CEB_UNINSTALL_STATUS_SUCCESS = "success";
        public static string LABEL_CEB_UNINSTALL_STATUS_FAILURE = "failure";
        /// <summary>
        /// Unlike the label texts, these keys repeat the ceb_uninstall_ prefix, so they do not
        /// collide with the generic label words.
        /// </summary>
        public static string CUSTOM_DIMENSION_CEB_UNINSTALL_REASON = "ceb_uninstall_reason";
        public static string CUSTOM_DIMENSION_CEB_UNINSTALL_SCOPE = "ceb_uninstall_scope";
        public static string CUSTOM_DIMENSION_CEB_UNINSTALL_STATUS = "ceb_uninstall_status";
        public static string CUSTOM_DIMENSION_CEB_UNINSTALL_EXIT_CODE = "ceb_uninstall_exit_code";
    }
}
