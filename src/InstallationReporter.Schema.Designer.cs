using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Serialization;

namespace torneTec.InstallationReporter
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.38968")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class torneTecInstallationReport
    {
        
        private static System.Xml.Serialization.XmlSerializer serializer;
        
        public int MajorVersion { get; set; }
        
        public int MinorVersion { get; set; }
        
        public string Account { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime Date { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="time")]
        public System.DateTime Time { get; set; }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("InstallationSet", IsNullable=false)]
        public List<InstallationSet> InstallationSets { get; set; }
        
        private static System.Xml.Serialization.XmlSerializer Serializer
        {
            get
            {
                if ((serializer == null))
                {
                    serializer = new System.Xml.Serialization.XmlSerializer(typeof(torneTecInstallationReport));
                }
                return serializer;
            }
        }
        
        /// <summary>
        /// Serializes current torneTecInstallationReport object into file
        /// </summary>
        /// <param name="fileName">full path of outupt xml file</param>
        public virtual void SaveToFile(string fileName)
        {
            using (System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(fileName))
            {
                Serializer.Serialize(streamWriter, this);
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.38968")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class InstallationSet
    {
        
        public string InstallationSetPath { get; set; }
        
        public string GUID { get; set; }
        
        public string UniqueName { get; set; }
        
        public string Version { get; set; }
        
        public string Release { get; set; }
        
        public string DisplayName { get; set; }
        
        public string OperatingSystem { get; set; }
        
        public Platform Platform { get; set; }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Product", IsNullable=false)]
        public List<Product> Products { get; set; }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("License", IsNullable=false)]
        public List<License> Licenses { get; set; }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.38968")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Product
    {
        
        public string DisplayName { get; set; }
        
        public string UniqueName { get; set; }
        
        public string Version { get; set; }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.38968")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class License
    {
        
        public string Version { get; set; }
        
        public string LicenseID { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime ExpirationDate { get; set; }
        
        public string Name { get; set; }
        
        public bool Expired { get; set; }
        
        public bool Active { get; set; }
        
        public LicenseKind Kind { get; set; }
        
        public string Type { get; set; }
    }
    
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
