/*
 * Decides which models sections of an INF apply to the running Windows version. For each
 * manufacturer entry it keeps the last listed models section whose target OS decoration parses and
 * is not newer than the current OS. When that decoration gives a non-zero product type, it must
 * also equal the OS product type read through WMI. Manufacturer entries are processed in parallel,
 * so the returned sections come back in no fixed order. A failure on a whole INF is logged and
 * yields an empty list, while a failure on one decoration rejects just that section.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Threading.Tasks;
using Installer.Core.Models.InfFileApiModels.Sections.Manufacturer;
using Installer.Core.Models.InfFileApiModels.Sections.Models;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Logging;

namespace Installer.Core.Services.DeviceInfFileMatcher.CompatibilityValidator.Validators;

public class OperatingSystemInfValidator : IOperatingSystemInfValidator
{
    /// <summary>
    /// Cache for the Win32_OperatingSystem ProductType; it stays null when the query fails or
    /// returns no value, so the next read queries again.
    /// </summary>
    private uint? _osProductType;
    private uint? OsProductType
    {
        get
        {   
            if (_osProductType == null)
            {
                try
                {
                    using (var query = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem"))
                    {
                        using var results = query.Get();
                        // Single throws unless the query returns exactly one object; that
                        // exception is logged and leaves the cache empty.
                        using var mo = results.OfType<ManagementObject>().Single();
                        var productTypeObject = mo.GetPropertyValue("ProductType");
                        if (productTypeObject != null)
                        {
                            _osProductType = Convert.ToUInt32(productTypeObject, CultureInfo.InvariantCulture);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex, "Something went wrong while getting Product Type of the OS");
                }
            }
            return _osProductType;
        }
    }

    /// <summary>  
    /// Gets a collection of sections with models, which support a specific OS.  
    /// </summary>  
    /// <param name="infFile">The inf file object that contains information about hardware and drivers.</param>  
    /// <returns>  
    /// A collection of <see cref="ModelsSection"/> representing the supported OS sections.  
    /// </returns>  
    public virtual ICollection<ModelsSection> GetModelsSectionsSupportingOs(IInfFile infFile)
    {
        try
        {
            if (infFile == null)
            {
                throw new ArgumentNullException(nameof(infFile));
            }

            var manufacturerEntries = infFile.ManufacturerSection.ManufacturerEntries;
            var modelsSectionsSupportingOs = new ConcurrentBag<ModelsSection>();
            
            Parallel.ForEach(manufacturerEntries, entry =>
            {
                var modelsSection = SelectModelsSectionSupportingOs(entry);
                if (modelsSection != null)
                {
                    modelsSectionsSupportingOs.Add(modelsSection);
                }
            });
            
            return modelsSectionsSupportingOs.ToList();
        }
        catch (Exception e)
        {
            Logger.Exception(e, "Something went wrong while getting models sections supporting OS. User Os = " +
                                $"\"{UserOsOperatingSystem}\", InfFilePath = \"{infFile?.InfFilePath ?? "NULL"}\".");
        }

        return new List<ModelsSection>();
    }

    /// <summary>  
    /// Gets the operating system used by the user.  
    /// </summary>  
    /// <returns>  
    /// An instance of the <see cref="OperatingSystem"/> class representing the user's OS.  
    /// </returns>  
    protected virtual OperatingSystem UserOsOperatingSystem => Environment.OSVersion;

    private ModelsSection? SelectModelsSectionSupportingOs(ManufacturerEntry manEntry)
    {
        ModelsSection? result = null;
        // Every section is checked, and a later supporting one replaces an earlier one. With
        // sections targeting 10.0 and 10.0.19041 both met, whichever is listed last is returned.
        foreach (var modelsSection in manEntry.ModelsSections)
        {
            var osVersion = modelsSection.TargetOsVersion;
            if (osVersion != null && IsSupportingUserOS(osVersion))
            {
                result = modelsSection;
            }
        }

        return result;
    }

    private bool IsSupportingUserOS(TargetOSVersion targetOsVersion)
    {
        try
        {
            string? targetOsVersionString = null;
            // Example: major "10", minor "0" and build "19041" give "10.0.19041", and with no
            // build it stays "10.0". If only the build parses, appending to null gives ".19041",
            // which Version rejects, so the catch returns false.
            if (int.TryParse(targetOsVersion.OSMajorVersion, out var majorVersion) &&
                int.TryParse(targetOsVersion.OSMinorVersion, out var minorVersion))
            {
                targetOsVersionString = $"{majorVersion}.{minorVersion}";
            }

            if (int.TryParse(targetOsVersion.BuildNumber, out var buildNumber))
            {
                targetOsVersionString += $".{buildNumber}";
            }

            if (targetOsVersionString == null)
            {
                return false;
            }

            if (!string.IsNullOrEmpty(targetOsVersion.ProductType))
            {
                // Zero is treated as matching any product type. When OsProductType is null, any
                // non-zero value fails to match and the section is rejected.
                uint productType = Convert.ToUInt32(targetOsVersion.ProductType, Globals.Constants.PrefixedNumberBase);
                if (productType != 0 && productType != OsProductType)
                {
                    return false;
                }
            }

            Version version = new Version(targetOsVersionString);

            // The user's OS must be at least the target. For example, 10.0.22631 against a target
            // of 10.0.19041 compares greater and passes, and a two-part target such as 10.0 is met
            // by any 10.0.x build.
            return UserOsOperatingSystem.Version.CompareTo(version) >= 0;
        }
        catch(Exception e)
        {
            Logger.Exception(e);
        }

        return false;
    }
}
