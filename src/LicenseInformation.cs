/*
 * Holds an app-level licence snapshot with expiry, active and trial flags, and per-product
 * licences keyed by string. Fields are set once, but the dictionary is stored by reference, so its
 * contents can still change.
 */
using System;
using System.Collections.Generic;

namespace SYMETRO.WP8Store
{
    public class LicenseInformation
    {
        // Fields
        public readonly DateTimeOffset ExpirationDate;
        public readonly bool IsActive;
        public readonly bool IsTrial;
        public readonly Dictionary<string, ProductLicense> ProductLicenses;

        // Methods
        public LicenseInformation(DateTimeOffset ExpirationDate, bool IsActive, bool IsTrial, Dictionary<string, ProductLicense> ProductLicenses)
        {
            this.ExpirationDate = ExpirationDate;
            this.IsActive = IsActive;
            this.IsTrial = IsTrial;
            this.ProductLicenses = ProductLicenses;
        }
    }
}
