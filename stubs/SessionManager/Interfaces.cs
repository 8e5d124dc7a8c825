// Stand-in for the maker's session manager interfaces: only the members InstallationReporter calls.
using System;
using System.Collections.Generic;

namespace torneTec.SessionManagerInterfaces.Enums
{
    public enum PlatformType
    {
        Undefined,
        Is32Bit,
        Is64Bit
    }
}

namespace torneTec.SessionManagerInterfaces
{
    public interface ILogging
    {
        string LogFilePath { get; }
        void LogInfo(string message);
        void LogError(string message);
        void LogException(bool writeToFile, string message, Exception ex);
    }

    public interface IProduct
    {
        string UniqueName { get; }
        string DisplayName { get; }
        string Version { get; }
    }

    public interface ILicenseAccessor
    {
        string IdentificationNumber { get; }
        string Name { get; }
        string CleanedVersion { get; }
        string Kind { get; }
        string Type { get; }
        DateTime ExpirationDate { get; }
        bool IsExpired { get; }
        bool IsActive { get; }
    }

    public interface IInstallationSet
    {
        string RootDirectory { get; }
        string GUID { get; }
        string Type { get; }
        string Version { get; }
        string Release { get; }
        string DisplayName { get; }
        string OperatingSystem { get; }
        Enums.PlatformType PlatformType { get; }
        IEnumerable<IProduct> Products { get; }
    }

    public interface IInstallationSetAccessor
    {
        IEnumerable<ILicenseAccessor> Licenses { get; }
        void RefreshLicenseInformation();
    }
}
