using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Serialization;

namespace torneTec.InstallationReporter
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.38968")]
    [System.SerializableAttribute()]
    public enum LicenseKind
    {
        
        /// <remarks/>
        Undefined,
        
        /// <remarks/>
        Other,
        
        /// <remarks/>
        Full,
        
        /// <remarks/>
        Demo,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.38968")]
    [System.SerializableAttribute()]
    public enum Platform
    {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("32Bit")]
        Item32Bit,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("64Bit")]
        Item64Bit,
    }
}
