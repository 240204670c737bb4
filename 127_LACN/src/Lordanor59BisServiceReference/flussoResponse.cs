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
  [DesignerCategory("code")]
  [DebuggerStepThrough]
  public class flussoResponse : INotifyPropertyChanged
  {
    private string codiceField;
    private string descrizioneField;
    private errore[] erroriField;

    [XmlElement(Order=0, Form=XmlSchemaForm.Unqualified)]
    public string codice
    {
      get
      {
        return this.codiceField;
      }
      set
      {
        this.codiceField = value;
        this.RaisePropertyChanged("codice");
      }
    }

    [XmlElement(Order=1, Form=XmlSchemaForm.Unqualified)]
    public string descrizione
    {
      get
      {
        return this.descrizioneField;
      }
      set
      {
        this.descrizioneField = value;
        this.RaisePropertyChanged("descrizione");
      }
    }

    [XmlElement("errori", Order=2, Form=XmlSchemaForm.Unqualified, IsNullable=true)]
    public errore[] errori
    {
      get
      {
        return this.erroriField;
      }
      set
      {
        this.erroriField = value;
        this.RaisePropertyChanged("errori");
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
