/*
 * Builds an XML inventory of the installation sets known to the session manager and writes it to a
 * report file. CreateInstallationReportXML fills the header, then CreateInstallationSets converts
 * each source set through CreateInstallationSet, which maps its platform, products and licenses
 * through per-item helpers. Every helper reports success as a bool and hands its result back
 * through an out parameter, and any false travels upward so that no file is written. Conversion
 * errors are logged through the injected logger rather than thrown, but a failing version resource
 * parse escapes to the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;

using torneTec.SessionManager;
using torneTec.SessionManagerInterfaces;
using torneTec.SessionManager.Settings;

namespace torneTec.InstallationReporter
{
    class InstallationReporter
    {
        #region members
        private InstallationSetServer sessionManager;
        private string reportFile;
        private ILogging logger;
        #endregion

        /// <summary>
        /// All three dependencies are required, and a report path that is empty or whitespace is
        /// rejected the same way as a null one.
        /// </summary>
        internal InstallationReporter(InstallationSetServer sessionManager, string reportFile, ILogging logger)
        {
            if (sessionManager == null)
            { throw new ArgumentNullException("sessionManager"); }
            if (string.IsNullOrWhiteSpace(reportFile))
            { throw new ArgumentNullException("reportFile"); }
            if (logger == null)
            { throw new ArgumentNullException("logger"); }
            this.logger = logger;
            this.sessionManager = sessionManager;
            this.reportFile = reportFile;
        }

        internal bool CreateInstallationReportXML()
        {
            torneTecInstallationReport installationReport = new torneTecInstallationReport();

            // version
            installationReport.MajorVersion = Int32.Parse(torneTec.InstallationReporter.Properties.Resources.MajorVersion);
            // Like the major version line above, Int32.Parse throws if the resource text is not an
            // integer. This runs outside the try block, so the exception reaches the caller.
            installationReport.MinorVersion = Int32.Parse(torneTec.InstallationReporter.Properties.Resources.MinorVersion);

            installationReport.Account = Environment.UserName;

            // One timestamp feeds both fields so the date and time cannot straddle midnight. The
            // schema serializes Date with only its date part and Time with only its time part.
            var dt = DateTime.Now;
            installationReport.Date = dt;
            installationReport.Time =dt;

            // If conversion fails, any existing report file is left untouched, because deletion
            // only happens on success.
            bool ok = CreateInstallationSets(installationReport);
            if (ok)
            {
                try
                {
                    FileInfo info = new FileInfo(reportFile);
                    if (info.Exists)
                    {
                        // The file is removed before saving, so if saving then fails, the old
                        // report is already gone and the method returns false.
                        info.Delete();
                    }
                    installationReport.SaveToFile(reportFile);
                }
                catch (Exception ex)
                {
                    logger.LogException(/*writeToFile=*/true, string.Format("failed to create report file: {0}", reportFile), ex);
                    ok = false;
                }
            }
            
            return ok;
        }

        private bool CreateInstallationSets(torneTecInstallationReport root)
        {
            bool result = true;
            root.InstallationSets = new List<InstallationSet>();
            // Stops at the first set that fails to convert. Sets already added stay in the list,
            // but the overall result is false and no file is saved.
            foreach (var inSet in this.sessionManager.InstallationSets)
            {
                InstallationSet installationSet;
                if(CreateInstallationSet(inSet, out installationSet))
                {
                    root.InstallationSets.Add(installationSet);
                }
                else
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        private bool CreateInstallationSet(IInstallationSet inSet, out InstallationSet installationSet)
        {
            bool result = true;

            installationSet = new InstallationSet();
            installationSet.InstallationSetPath = inSet.RootDirectory;
            installationSet.GUID = inSet.GUID;
            installationSet.UniqueName = inSet.Type.ToString();
            installationSet.Version = inSet.Version;
            installationSet.Release = inSet.Release;
            installationSet.DisplayName = inSet.DisplayName;
            installationSet.OperatingSystem = inSet.OperatingSystem;
            // Any platform value other than 32 or 64 bit marks the set as failed, which also skips
            // the product and license steps below.
            switch (inSet.PlatformType)
            {
                case torneTec.SessionManagerInterfaces.Enums.PlatformType.Is32Bit:
                    {
                        installationSet.Platform = Platform.Item32Bit;
                        break;
                    }
                case torneTec.SessionManagerInterfaces.Enums.PlatformType.Is64Bit:
                    {
                        installationSet.Platform = Platform.Item64Bit;
                        break;
                    }
                default:
                    {
                        logger.LogError(String.Format("unknown platform type: {0}", inSet.PlatformType.ToString()));
                        result = false;
                        break;
                    }
            }

            if (result)
            {
                List<Product> products;
                if (CreateProducts(inSet.Products, out products))
                {
                    installationSet.Products = products;
                }
                else
                {
                    result = false;
                }
            }

            if (result)
            {
                // refresh license information, because licenses can change externally
                // especially the expiration status
                IInstallationSetAccessor installationSetAccessor = inSet as IInstallationSetAccessor;
                try
                {
                    installationSetAccessor.RefreshLicenseInformation();
                    List<License> licenses;
                    if (CreateLicenses(installationSetAccessor.Licenses, out licenses))
                    {
                        installationSet.Licenses = licenses;
                    }
                    else
                    {
                        result = false;
                    }
                }
                catch(Exception ex)
                {
                    logger.LogException(/*writeToFile*/true, string.Format("Failed parsing licenses for installationset '{0}'", inSet.ToString()), ex);
                    result = false;
                }

            }

            return result;
        }

        private bool CreateProducts(IEnumerable<IProduct> srcProducts, out List<Product> products)
        {
            bool result = true;
            products = new List<Product>();
            // Unlike CreateInstallationSets, this keeps going after a failed item, so every
            // convertible product is collected while the result still reports false. CreateProduct
            // always returns true, so in practice the result stays true.
            foreach (var srcProduct in srcProducts)
            {
                Product product;
                if (CreateProduct(srcProduct, out product))
                {
                    products.Add(product);
                }
                else
                {
                    result = false;
                }
            }
            return result;
        }

        private bool CreateLicenses(IEnumerable<ILicenseAccessor> srcLicenses, out List<License> licenses)
        {
            bool result = true;
            licenses = new List<License>();

            // Same keep-going pattern as CreateProducts. A license whose conversion returns false
            // is left out of the list, and the whole set is reported as failed.
            foreach (var srcLicense in srcLicenses)
            {
                License license;
                if (CreateLicence(srcLicense, out license))
                {
                    licenses.Add(license);
                }
                else
                {
                    result = false;
                }
            }
            return result;
        }

        private bool CreateProduct(IProduct srcProduct, out Product product)
        {
            product = new Product();
            product.DisplayName = srcProduct.DisplayName;
            product.UniqueName = srcProduct.UniqueName;
            product.Version = srcProduct.Version;
            return true;
        }

        private bool CreateLicence(ILicenseAccessor srcLicense, out License license)
        {
            license = new License();
            bool result = true;
            license.Version = srcLicense.CleanedVersion;
            license.LicenseID = srcLicense.IdentificationNumber;
            license.ExpirationDate = srcLicense.ExpirationDate;
            license.Name = srcLicense.Name;
            license.Expired = srcLicense.IsExpired;
            license.Active = srcLicense.IsActive;
            // The comparison is exact and case-sensitive: "FULL" maps to Full and "DEMO" to Demo.
            // Any other text, including "full", becomes Other and fails the conversion, which in
            // turn fails its installation set and the whole report.
            switch(srcLicense.Kind)
            {
                case "FULL":
                {
                    license.Kind = LicenseKind.Full;
                    break;
                }
                case "DEMO":
                {
                    license.Kind = LicenseKind.Demo;
                    break;
                }
                default:
                {
                        license.Kind = LicenseKind.Other;
                        logger.LogError(String.Format("unknown license kind: {0}", srcLicense.Kind.ToString()));
                        result = false;
                        break;
                }
            }
            license.Type = srcLicense.Type;
            return result;
        }
    }
}
