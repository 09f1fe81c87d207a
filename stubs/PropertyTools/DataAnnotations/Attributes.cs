// Stand-in for PropertyTools (not served by NuGet here): only the attributes and constructors that
// GlideStudio calls. They mark properties for the property grid, which reads none of them.
using System;

namespace PropertyTools.DataAnnotations
{
    /// <summary>
    /// Marks a numeric property to be edited with a spinner
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SpinnableAttribute : Attribute
    {
        public SpinnableAttribute(double smallChange, double largeChange, double minimum, double maximum)
        {
        }
    }

    /// <summary>
    /// Marks a string property as the path of a file to open
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class InputFilePathAttribute : Attribute
    {
        public InputFilePathAttribute(string defaultExtension, string filter)
        {
        }
    }

    /// <summary>
    /// Names the property that holds the items of a list property
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ItemsSourcePropertyAttribute : Attribute
    {
        public ItemsSourcePropertyAttribute(string propertyName)
        {
        }
    }
}
