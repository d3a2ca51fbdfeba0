#pragma warning disable 1591

using System.Xml.Serialization;


/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public class updates {
    
    private updatesDate[] itemsField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public updatesDate[] Items {
        get {
            return this.itemsField;
        }
        set {
            this.itemsField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class updatesDate {
    
    private string issuedField;
    
    private string updatenameField;
    
    private string updatetextField;
    
    private string getupdateurlField;

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string issued {
        get {
            return this.issuedField;
        }
        set {
            this.issuedField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string updatename {
        get {
            return this.updatenameField;
        }
        set {
            this.updatenameField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string updatetext {
        get {
            return this.updatetextField;
        }
        set {
            this.updatetextField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string getupdateurl {
        get {
            return this.getupdateurlField;
        }
        set {
            this.getupdateurlField = value;
        }
    }
}

#pragma warning restore 1591
