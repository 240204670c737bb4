using Eu.Teltaza.MilleCommons.Beans.SinginBean;
using Eu.Teltaza.MilleCommons.Beans.WebReturn;
using Eu.Teltaza.MilleCommons.Utility;
using Eu.Teltaza.MilleCommons.Utility.CustomMultithreadProcess;
using Eu.Teltaza.MilleDemat.DEMAT_BASE;
using Eu.Teltaza.MilleDemat.DEMAT_BASE.DAO;
using Eu.Teltaza.MilleDemat.DEMAT_MELSARIX;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Configuration;
using System.Xml;
using System.Xml.Serialization;

namespace GarroRex.InvioDematDogeServiceReference
{
    [Serializable]
    [XmlType(TypeName = "OBX.12.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class OBX12CONTENT : TS1
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        public OBX12CONTENT()
        {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1108649509 ^ 1108662053);
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-1136909187 + 1715672920) ^ 578773439);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1856886675 ^ 1856874137);
        }

        [XmlAttribute]
        public string Item
        {
            get
            {
                return itemField;
            }
            set
            {
                itemField = value;
            }
        }

        [XmlAttribute]
        public string Type
        {
            get
            {
                return typeField;
            }
            set
            {
                typeField = value;
            }
        }

        [XmlAttribute]
        public string LongName
        {
            get
            {
                return longNameField;
            }
            set
            {
                longNameField = value;
            }
        }
    }
    [Serializable]
    [XmlType(TypeName = "OBR.36.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    public class OBR36CONTENT : TS1
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        public OBR36CONTENT()
        {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-664528245 ^ -664507435);
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(~-1289273261 ^ 1289283014);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-537811569 ^ -537799449);
        }

        [XmlAttribute]
        public string Item
        {
            get
            {
                return itemField;
            }
            set
            {
                itemField = value;
            }
        }

        [XmlAttribute]
        public string Type
        {
            get
            {
                return typeField;
            }
            set
            {
                typeField = value;
            }
        }

        [XmlAttribute]
        public string LongName
        {
            get
            {
                return longNameField;
            }
            set
            {
                longNameField = value;
            }
        }
    }
    [Serializable]
    [XmlType(TypeName = "OBR.22.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    public class OBR22CONTENT : TS1
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        public OBR22CONTENT()
        {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(4131403 ^ 4160473);
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1275973161 ^ 1275958339);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1622887991 ^ 1622884267);
        }

        [XmlAttribute]
        public string Item
        {
            get
            {
                return itemField;
            }
            set
            {
                itemField = value;
            }
        }

        [XmlAttribute]
        public string Type
        {
            get
            {
                return typeField;
            }
            set
            {
                typeField = value;
            }
        }

        [XmlAttribute]
        public string LongName
        {
            get
            {
                return longNameField;
            }
            set
            {
                longNameField = value;
            }
        }
    }
    [Serializable]
    [XmlType(TypeName = "OBR.14.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    public class OBR14CONTENT : TS1
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        public OBR14CONTENT()
        {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1442524538 ^ -1442541708);
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-1635816461 + -1104058721) ^ 1555073272);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1729475771 ^ 1729489223);
        }

        [XmlAttribute]
        public string Item
        {
            get
            {
                return itemField;
            }
            set
            {
                itemField = value;
            }
        }

        [XmlAttribute]
        public string Type
        {
            get
            {
                return typeField;
            }
            set
            {
                typeField = value;
            }
        }

        [XmlAttribute]
        public string LongName
        {
            get
            {
                return longNameField;
            }
            set
            {
                longNameField = value;
            }
        }
    }
    [Serializable]
    [XmlType(TypeName = "OBR.8.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    public class OBR8CONTENT : TS1
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        public OBR8CONTENT()
        {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(320021360 >> 6 ^ 4996459);
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1108649509 ^ 1108671567);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-569559425 ^ -569555057);
        }

        [XmlAttribute]
        public string Item
        {
            get
            {
                return itemField;
            }
            set
            {
                itemField = value;
            }
        }

        [XmlAttribute]
        public string Type
        {
            get
            {
                return typeField;
            }
            set
            {
                typeField = value;
            }
        }

        [XmlAttribute]
        public string LongName
        {
            get
            {
                return longNameField;
            }
            set
            {
                longNameField = value;
            }
        }
    }
    [Serializable]
    [XmlType(TypeName = "OBR.7.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    public class OBR7CONTENT : TS1
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        public OBR7CONTENT()
        {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(115471793 - 1249879829) ^ -1134412614);
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(~-1289273261 ^ 1289283014);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1194208489 ^ 1194221273);
        }

        [XmlAttribute]
        public string Item
        {
            get
            {
                return itemField;
            }
            set
            {
                itemField = value;
            }
        }

        [XmlAttribute]
        public string Type
        {
            get
            {
                return typeField;
            }
            set
            {
                typeField = value;
            }
        }

        [XmlAttribute]
        public string LongName
        {
            get
            {
                return longNameField;
            }
            set
            {
                longNameField = value;
            }
        }
    }
    [Serializable]
    [XmlType(TypeName = "OBR.6.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    public class OBR6CONTENT : TS1
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        public OBR6CONTENT()
        {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(452796813 ^ 452809683);
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1229106182 ^ -1772517790 ^ 551849970);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1368448071 ^ 1368436271);
        }

        [XmlAttribute]
        public string Item
        {
            get
            {
                return itemField;
            }
            set
            {
                itemField = value;
            }
        }

        [XmlAttribute]
        public string Type
        {
            get
            {
                return typeField;
            }
            set
            {
                typeField = value;
            }
        }

        [XmlAttribute]
        public string LongName
        {
            get
            {
                return longNameField;
            }
            set
            {
                longNameField = value;
            }
        }
    }
    [Serializable]
    [XmlType(TypeName = "NST.5.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    public class NST5CONTENT : TS1
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        public NST5CONTENT()
        {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1435859673 ^ -1435830347);
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(52192622 ^ 52182788);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(960355711 ^ -486084179 ^ -633643444);
        }

        [XmlAttribute]
        public string Item
        {
            get
            {
                return itemField;
            }
            set
            {
                itemField = value;
            }
        }

        [XmlAttribute]
        public string Type
        {
            get
            {
                return typeField;
            }
            set
            {
                typeField = value;
            }
        }

        [XmlAttribute]
        public string LongName
        {
            get
            {
                return longNameField;
            }
            set
            {
                longNameField = value;
            }
        }
    }
    [Serializable]
    [XmlType(TypeName = "NST.4.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    public class NST4CONTENT : TS1
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        public NST4CONTENT()
        {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1729475771 ^ 1729480197);
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(~2063075403 ^ -2063094306);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-(1249861699)) ^ -1249841801);
        }

        [XmlAttribute]
        public string Item
        {
            get
            {
                return itemField;
            }
            set
            {
                itemField = value;
            }
        }

        [XmlAttribute]
        public string Type
        {
            get
            {
                return typeField;
            }
            set
            {
                typeField = value;
            }
        }

        [XmlAttribute]
        public string LongName
        {
            get
            {
                return longNameField;
            }
            set
            {
                longNameField = value;
            }
        }
    }
    [Serializable]
    [XmlType(TypeName = "NK1.16.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    public class NK116CONTENT : TS1
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        public NK116CONTENT()
        {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1383386448 ^ 1383370790);
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-940139190 ^ -940128480);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(595002760 ^ 595023880);
        }

        [XmlAttribute]
        public string Item
        {
            get
            {
                return itemField;
            }
            set
            {
                itemField = value;
            }
        }

        [XmlAttribute]
        public string Type
        {
            get
            {
                return typeField;
            }
            set
            {
                typeField = value;
            }
        }

        [XmlAttribute]
        public string LongName
        {
            get
            {
                return longNameField;
            }
            set
            {
                longNameField = value;
            }
        }
    }
    [Serializable]
    [XmlType(TypeName = "NDS.2.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    public class NDS2CONTENT : TS1
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        public NDS2CONTENT()
        {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(2070044989 + 558193690) ^ -1666723911);
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(~909556765 ^ -909567608);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(338288877 + 447394986) ^ 785704813);
        }

        [XmlAttribute]
        public string Item
        {
            get
            {
                return itemField;
            }
            set
            {
                itemField = value;
            }
        }

        [XmlAttribute]
        public string Type
        {
            get
            {
                return typeField;
            }
            set
            {
                typeField = value;
            }
        }

        [XmlAttribute]
        public string LongName
        {
            get
            {
                return longNameField;
            }
            set
            {
                longNameField = value;
            }
        }
    }
    [Serializable]
    [XmlType(TypeName = "NCK.1.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    public class NCK1CONTENT : TS1
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        public NCK1CONTENT()
        {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-(2141281245)) ^ -2141268215);
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-2131518884 >> 5 ^ -66599240);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1910637998 ^ -1910666908);
        }

        [XmlAttribute]
        public string Item
        {
            get
            {
                return itemField;
            }
            set
            {
                itemField = value;
            }
        }

        [XmlAttribute]
        public string Type
        {
            get
            {
                return typeField;
            }
            set
            {
                typeField = value;
            }
        }

        [XmlAttribute]
        public string LongName
        {
            get
            {
                return longNameField;
            }
            set
            {
                longNameField = value;
            }
        }
    }
    [Serializable]
    [XmlType(TypeName = "MFI.5.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    public class MFI5CONTENT : TS1
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        public MFI5CONTENT()
        {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1815020000 ^ 1815048890);
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1856886675 ^ 1856867833);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-1052175173 + 1628404154) ^ 576257297);
        }

        [XmlAttribute]
        public string Item
        {
            get
            {
                return itemField;
            }
            set
            {
                itemField = value;
            }
        }

        [XmlAttribute]
        public string Type
        {
            get
            {
                return typeField;
            }
            set
            {
                typeField = value;
            }
        }

        [XmlAttribute]
        public string LongName
        {
            get
            {
                return longNameField;
            }
            set
            {
                longNameField = value;
            }
        }
    }
    [Serializable]
    [XmlType(TypeName = "MFI.4.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    public class MFI4CONTENT : TS1
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        public MFI4CONTENT()
        {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-569559425 ^ -569555471);
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(452796813 ^ 452819943);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1222792739 ^ -1222780347);
        }

        [XmlAttribute]
        public string Item
        {
            get
            {
                return itemField;
            }
            set
            {
                itemField = value;
            }
        }

        [XmlAttribute]
        public string Type
        {
            get
            {
                return typeField;
            }
            set
            {
                typeField = value;
            }
        }

        [XmlAttribute]
        public string LongName
        {
            get
            {
                return longNameField;
            }
            set
            {
                longNameField = value;
            }
        }
    }
    [Serializable]
    [XmlType(TypeName = "MFE.3.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    public class MFE3CONTENT : TS1
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        public MFE3CONTENT()
        {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(801375155 ^ 801403113);
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1321985494 ^ 1321975740);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1229106182 ^ -1772517790 ^ 551855868);
        }

        [XmlAttribute]
        public string Item
        {
            get
            {
                return itemField;
            }
            set
            {
                itemField = value;
            }
        }

        [XmlAttribute]
        public string Type
        {
            get
            {
                return typeField;
            }
            set
            {
                typeField = value;
            }
        }

        [XmlAttribute]
        public string LongName
        {
            get
            {
                return longNameField;
            }
            set
            {
                longNameField = value;
            }
        }
    }
    [Serializable]
    [XmlType(TypeName = "MFA.3.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    public class MFA3CONTENT : TS1
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        public MFA3CONTENT()
        {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(~1068382343 ^ -1068387130);
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(409268429 ^ 409250471);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-1297554220 + 797064885) ^ -500477887);
        }

        [XmlAttribute]
        public string Item
        {
            get
            {
                return itemField;
            }
            set
            {
                itemField = value;
            }
        }

        [XmlAttribute]
        public string Type
        {
            get
            {
                return typeField;
            }
            set
            {
                typeField = value;
            }
        }

        [XmlAttribute]
        public string LongName
        {
            get
            {
                return longNameField;
            }
            set
            {
                longNameField = value;
            }
        }
    }
    [Serializable]
    [XmlType(TypeName = "LDP.8.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    public class LDP8CONTENT : TS1
    {
        private string itemField;
        private string typeField;
        private string longNameField;

        public LDP8CONTENT()
        {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(~1068382343 ^ -1068387464);
            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-273439529 ^ -273416515);
            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-(43470166)) ^ -43465056);
        }

        [XmlAttribute]
        public string Item
        {
            get
            {
                return itemField;
            }
            set
            {
                itemField = value;
            }
        }

        [XmlAttribute]
        public string Type
        {
            get
            {
                return typeField;
            }
            set
            {
                typeField = value;
            }
        }

        [XmlAttribute]
        public string LongName
        {
            get
            {
                return longNameField;
            }
            set
            {
                longNameField = value;
            }
        }
    }
}
