// Stand-in for the GACS client library (GalretiaGacs.CLI and LibGacsClientService.Net), which is
// not part of this code. It holds only what the code calls: the environment and channel enums, and
// a helper that resolves each from HKLM SOFTWARE\Obrotro\Dazzle (string values GacsEnvironment and
// GacsChannel, by member name ignoring case). An absent or unparsable value gives the first member.
using System;
using GalretiaGacs.CLI;
using Microsoft.Win32;

namespace GalretiaGacs.CLI
{
    public enum GacsEnvironmentCLI
    {
        Production,
        Staging
    }

    public enum GacsChannelCLI
    {
        Release,
        Beta
    }
}

namespace LibGacsClientService.Net
{
    public static class GacsConfigurationHelper
    {
        private const string DazzleRegistryPath = @"SOFTWARE\Obrotro\Dazzle";

        public static GacsEnvironmentCLI ResolveGacsEnvironment()
        {
            return Resolve<GacsEnvironmentCLI>("GacsEnvironment");
        }

        public static GacsChannelCLI ResolveGacsChannel()
        {
            return Resolve<GacsChannelCLI>("GacsChannel");
        }

        private static T Resolve<T>(string valueName) where T : struct, Enum
        {
            try
            {
                using var key = Registry.LocalMachine.OpenSubKey(DazzleRegistryPath);
                if (key?.GetValue(valueName) is string value && Enum.TryParse(value, true, out T member) && Enum.IsDefined(member))
                {
                    return member;
                }
            }
            catch (Exception)
            {
                // An unreadable registry counts as an absent value.
            }

            return default;
        }
    }
}
