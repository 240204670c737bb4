using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace LACN.Lordanor59BisServiceReference
{
  [GeneratedCode("System.Xml", "4.0.30319.233")]
  [XmlType(Namespace="it/insielmercato/flussocontattimmg/ws")]
  [Serializable]
  [DebuggerStepThrough]
  [DesignerCategory("code")]
  public class flussoRequest : INotifyPropertyChanged
  {
    private byte[] dataField;
    private string mimeTypeField;
    private string fileNameField;
    private tipoFlusso tipoFlussoField;
    private string passwordField;
    private string usernameField;
    private bool zippedField;
    private bool zippedFieldSpecified;

    [XmlElement(Order=0, Form=XmlSchemaForm.Unqualified, DataType="base64Binary")]
    public byte[] data
    {
      get
      {
        return this.dataField;
      }
      set
      {
        this.dataField = value;
        this.RaisePropertyChanged("data");
      }
    }

    [XmlElement(Order=1, Form=XmlSchemaForm.Unqualified)]
    public string mimeType
    {
      get
      {
        return this.mimeTypeField;
      }
      set
      {
        this.mimeTypeField = value;
        this.RaisePropertyChanged("mimeType");
      }
    }

    [XmlElement(Order=2, Form=XmlSchemaForm.Unqualified)]
    public string fileName
    {
      get
      {
        return this.fileNameField;
      }
      set
      {
        this.fileNameField = value;
        this.RaisePropertyChanged("fileName");
      }
    }

    [XmlElement(Order=3, Form=XmlSchemaForm.Unqualified)]
    public tipoFlusso tipoFlusso
    {
      get
      {
        return this.tipoFlussoField;
      }
      set
      {
        this.tipoFlussoField = value;
        this.RaisePropertyChanged("tipoFlusso");
      }
    }

    [XmlElement(Order=4, Form=XmlSchemaForm.Unqualified)]
    public string password
    {
      get
      {
        return this.passwordField;
      }
      set
      {
        this.passwordField = value;
        this.RaisePropertyChanged("password");
      }
    }

    [XmlElement(Order=5, Form=XmlSchemaForm.Unqualified)]
    public string username
    {
      get
      {
        return this.usernameField;
      }
      set
      {
        this.usernameField = value;
        this.RaisePropertyChanged("username");
      }
    }

    [XmlElement(Order=6, Form=XmlSchemaForm.Unqualified)]
    public bool zipped
    {
      get
      {
        return this.zippedField;
      }
      set
      {
        this.zippedField = value;
        this.RaisePropertyChanged("zipped");
      }
    }

    [XmlIgnore]
    public bool zippedSpecified
    {
      get
      {
        return this.zippedFieldSpecified;
      }
      set
      {
        this.zippedFieldSpecified = value;
        this.RaisePropertyChanged("zippedSpecified");
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    protected void RaisePropertyChanged(string propertyName)
    {
      PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
      if (propertyChanged == null)
        return;
      propertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }
  }
}
