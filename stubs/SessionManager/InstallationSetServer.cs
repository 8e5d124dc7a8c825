// Stand-in for the maker's session manager: reads the installation sets from
// <Folders.InstallationSets>/<set>/InstallationSet.xml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

using torneTec.SessionManager.Settings;
using torneTec.SessionManagerInterfaces;
using torneTec.SessionManagerInterfaces.Enums;

namespace torneTec.SessionManager
{
    public class InstallationSetServer
    {
        public List<IInstallationSet> InstallationSets { get; } = new List<IInstallationSet>();

        /// <summary>
        /// Loads every set; a missing folder means no sets, a file that is not well-formed throws.
        /// </summary>
        public void Initialize()
        {
            InstallationSets.Clear();
            if (!Directory.Exists(Folders.InstallationSets))
            { return; }
            foreach (var directory in Directory.GetDirectories(Folders.InstallationSets).OrderBy(d => d, StringComparer.Ordinal))
            {
                var file = Path.Combine(directory, "InstallationSet.xml");
                if (File.Exists(file))
                { InstallationSets.Add(new InstallationSet(Path.GetFullPath(directory), file)); }
            }
        }
    }

    public class InstallationSet : IInstallationSet, IInstallationSetAccessor
    {
        private readonly string file;

        internal InstallationSet(string rootDirectory, string file)
        {
            this.file = file;
            var root = XDocument.Load(file).Root;
            RootDirectory = rootDirectory;
            GUID = (string)root.Attribute("GUID");
            Type = (string)root.Attribute("Type");
            Version = (string)root.Attribute("Version");
            Release = (string)root.Attribute("Release");
            DisplayName = (string)root.Attribute("DisplayName");
            OperatingSystem = (string)root.Attribute("OperatingSystem");
            PlatformType platformType;
            PlatformType = Enum.TryParse((string)root.Attribute("PlatformType"), out platformType) && Enum.IsDefined(platformType)
                ? platformType : PlatformType.Undefined;
            Products = root.Elements("Product").Select(e => new Product(e)).ToList();
        }

        public string RootDirectory { get; }
        public string GUID { get; }
        public string Type { get; }
        public string Version { get; }
        public string Release { get; }
        public string DisplayName { get; }
        public string OperatingSystem { get; }
        public PlatformType PlatformType { get; }
        public IEnumerable<IProduct> Products { get; }
        public IEnumerable<ILicenseAccessor> Licenses { get; private set; } = new List<ILicenseAccessor>();

        /// <summary>
        /// Reads the licences from the file, since they can change on disk; Licenses is empty
        /// until this is called.
        /// </summary>
        public void RefreshLicenseInformation()
        {
            Licenses = XDocument.Load(file).Root.Elements("License").Select(e => (ILicenseAccessor)new License(e)).ToList();
        }

        public override string ToString()
        {
            return RootDirectory;
        }
    }

    public class Product : IProduct
    {
        internal Product(XElement element)
        {
            UniqueName = (string)element.Attribute("UniqueName");
            DisplayName = (string)element.Attribute("DisplayName");
            Version = (string)element.Attribute("Version");
        }

        public string UniqueName { get; }
        public string DisplayName { get; }
        public string Version { get; }
    }

    public class License : ILicenseAccessor
    {
        internal License(XElement element)
        {
            IdentificationNumber = (string)element.Attribute("IdentificationNumber");
            Name = (string)element.Attribute("Name");
            CleanedVersion = ((string)element.Attribute("Version"))?.Trim();
            Kind = (string)element.Attribute("Kind");
            Type = (string)element.Attribute("Type");
            ExpirationDate = (DateTime)element.Attribute("ExpirationDate");
            IsExpired = ExpirationDate < DateTime.Today;
            IsActive = (bool)element.Attribute("Active");
        }

        public string IdentificationNumber { get; }
        public string Name { get; }
        public string CleanedVersion { get; }
        public string Kind { get; }
        public string Type { get; }
        public DateTime ExpirationDate { get; }
        public bool IsExpired { get; }
        public bool IsActive { get; }
    }
}
