using System;
using System.ComponentModel;
using System.Reflection;

namespace GalvoLio.DotNet.Common
{
    /// <summary>
    /// Reads the string that a Resources class holds under the given property name, so that
    /// property grids show the localized text instead of the name.
    /// </summary>
    internal static class LocaleResource
    {
        public static string GetString(string resourceName, Type resourceType)
        {
            // The generated Resources classes are internal, so their static properties are looked
            // up as non-public too. An unknown name shows the name itself.
            PropertyInfo property = resourceType.GetProperty(resourceName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            return property?.GetValue(null, null) as string ?? resourceName;
        }
    }

    public class LocaleDisplayNameAttribute : DisplayNameAttribute
    {
        private readonly Type resourceType;

        public LocaleDisplayNameAttribute(string resourceName, Type resourceType)
            : base(resourceName)
        {
            this.resourceType = resourceType;
        }

        public override string DisplayName
        {
            get { return LocaleResource.GetString(this.DisplayNameValue, this.resourceType); }
        }
    }

    public class LocaleCategoryAttribute : CategoryAttribute
    {
        private readonly Type resourceType;

        public LocaleCategoryAttribute(string resourceName, Type resourceType)
            : base(resourceName)
        {
            this.resourceType = resourceType;
        }

        protected override string GetLocalizedString(string value)
        {
            return LocaleResource.GetString(value, this.resourceType);
        }
    }

    public class LocaleDescriptionAttribute : DescriptionAttribute
    {
        private readonly Type resourceType;

        public LocaleDescriptionAttribute(string resourceName, Type resourceType)
            : base(resourceName)
        {
            this.resourceType = resourceType;
        }

        public override string Description
        {
            get { return LocaleResource.GetString(this.DescriptionValue, this.resourceType); }
        }
    }
}
