/*
 * Attribute for properties only that attaches a header name to the property.
 */
using System;
using System.Web;

namespace MESWebSite.CommonClass
{
    [AttributeUsage(AttributeTargets.Property)]
    public class ExportHeaderAttribute : Attribute
    {
        public string HeaderName { get; set; }
    }
}
