/*
 * Enumerations and a constant shared by the models and services, spread over three namespaces.
 */
namespace DevLib.Model
{
    public enum InstallTrackEnum
    {
        RegistryKey
    }

    public enum BundleTypeEnum
    {
        /// <summary>
        /// Default is 0, so a config without BundleType deserializes to it.
        /// </summary>
        Default,
        Page
    }

    public enum BundleInstallErrors
    {
        ErrorInstalling
    }
}

namespace DevLib.Exceptions
{
    public static class ErrorCode
    {
        public const int UrlLaunchFailed = 31;
    }
}

namespace DevLib.Service
{
    public enum InstallationStatus
    {
        NotStarted,
        Started,
        Failed
    }
}
