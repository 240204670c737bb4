using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace LACN.Lordanor59BisServiceReference
{
  [Serializable]
  [XmlType(Namespace="it/insielmercato/flussocontattimmg/ws")]
  [GeneratedCode("System.Xml", "4.0.30319.233")]
  [DesignerCategory("code")]
  [DebuggerStepThrough]
  public class errore : INotifyPropertyChanged
  {
    private string fileNameField;
    private bool isEsitoField;
    private bool isEsitoFieldSpecified;
    private string codiceMedicoField;
    private string codiceFiscaleField;
    private string dataContattoField;
    private string codiceCampoField;
    private string descrizioneCampoField;
    private string codiceErroreField;
    private string descrizioneErroreField;

    [XmlElement(Order=0, Form=XmlSchemaForm.Unqualified)]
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

    [XmlElement(Order=1, Form=XmlSchemaForm.Unqualified)]
    public bool isEsito
    {
      get
      {
        return this.isEsitoField;
      }
      set
      {
        this.isEsitoField = value;
        this.RaisePropertyChanged("isEsito");
      }
    }

    [XmlIgnore]
    public bool isEsitoSpecified
    {
      get
      {
        return this.isEsitoFieldSpecified;
      }
      set
      {
        this.isEsitoFieldSpecified = value;
        this.RaisePropertyChanged("isEsitoSpecified");
      }
    }

    [XmlElement(Order=2, Form=XmlSchemaForm.Unqualified)]
    public string codiceMedico
    {
      get
      {
        return this.codiceMedicoField;
      }
      set
      {
        this.codiceMedicoField = value;
        this.RaisePropertyChanged("codiceMedico");
      }
    }

    [XmlElement(Order=3, Form=XmlSchemaForm.Unqualified)]
    public string codiceFiscale
    {
      get
      {
        return this.codiceFiscaleField;
      }
      set
      {
        this.codiceFiscaleField = value;
        this.RaisePropertyChanged("codiceFiscale");
      }
    }

    [XmlElement(Order=4, Form=XmlSchemaForm.Unqualified)]
    public string dataContatto
    {
      get
      {
        return this.dataContattoField;
      }
      set
      {
        this.dataContattoField = value;
        this.RaisePropertyChanged("dataContatto");
      }
    }

    [XmlElement(Order=5, Form=XmlSchemaForm.Unqualified)]
    public string codiceCampo
    {
      get
      {
        return this.codiceCampoField;
      }
      set
      {
        this.codiceCampoField = value;
        this.RaisePropertyChanged("codiceCampo");
      }
    }

    [XmlElement(Order=6, Form=XmlSchemaForm.Unqualified)]
    public string descrizioneCampo
    {
      get
      {
        return this.descrizioneCampoField;
      }
      set
      {
        this.descrizioneCampoField = value;
        this.RaisePropertyChanged("descrizioneCampo");
      }
    }

    [XmlElement(Order=7, Form=XmlSchemaForm.Unqualified)]
    public string codiceErrore
    {
      get
      {
        return this.codiceErroreField;
      }
      set
      {
        this.codiceErroreField = value;
        this.RaisePropertyChanged("codiceErrore");
      }
    }

    [XmlElement(Order=8, Form=XmlSchemaForm.Unqualified)]
    public string descrizioneErrore
    {
      get
      {
        return this.descrizioneErroreField;
      }
      set
      {
        this.descrizioneErroreField = value;
        this.RaisePropertyChanged("descrizioneErrore");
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
