using System;
using Dazzle.Logger;

namespace Dazzle.AppMonitor.Helper
{
    /// <summary>
    /// Helper class for using AppProtection policy on Advanced App protection components
    /// </summary>
    public class AppProtectionAdvancedHelper
    {               
        /// <summary>
        /// Check if AppProtection advance feature is installed on Machine or policy is applicable.
        /// </summary>
        /// <returns>True or false according to feature installed or not.</returns>
        public static bool IsAppProtectionAdvanceInstalled()
        {
            // Installation is inferred only from a non-empty configured path; the path is not
            // checked on disk.
            if (!String.IsNullOrEmpty(Config.AppProtectionAdvancePath))
            {
                Tracer.Misc.Trace("AppProtectionAdvanced feature is installed.");
                return true;
            }
            else
            {
                Tracer.Misc.Trace("AppProtectionAdvanced feature is not installed.");
                return false;
            }

        }
    }
}
