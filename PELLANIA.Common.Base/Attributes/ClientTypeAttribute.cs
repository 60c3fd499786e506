/*
 * Tags a class with a PELLANIAClientType; if Type is never set it reads MySQL, the zero value.
 */
using System;
using PELLANIA.Common.Base.Enums;

namespace PELLANIA.Common.Base.Attributes
{

    [AttributeUsage(AttributeTargets.Class)]
    public class ClientTypeAttribute : Attribute
    {
        public PELLANIAClientType Type { get; set; }
    }
}
