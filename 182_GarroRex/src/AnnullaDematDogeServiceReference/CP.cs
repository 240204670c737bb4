using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace GarroRex.AnnullaDematDogeServiceReference
{
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    [XmlInclude(typeof(FT115CONTENT))]
    [XmlInclude(typeof(FT112CONTENT))]
    [XmlInclude(typeof(FT111CONTENT))]
    [XmlInclude(typeof(FT122CONTENT))]
    [XmlInclude(typeof(GP213CONTENT))]
    [XmlInclude(typeof(GP211CONTENT))]
    [XmlInclude(typeof(GP23CONTENT))]
    [XmlInclude(typeof(GP15CONTENT))]
    [XmlInclude(typeof(IN137CONTENT))]
    [XmlInclude(typeof(IN138CONTENT))]
    [XmlInclude(typeof(IN141CONTENT))]
    [XmlInclude(typeof(IN140CONTENT))]
    [XmlInclude(typeof(GT127CONTENT))]
    [XmlInclude(typeof(DG113CONTENT))]
    [XmlInclude(typeof(AUT7CONTENT))]
    [XmlInclude(typeof(PRC5CONTENT))]
    [XmlInclude(typeof(DRG9CONTENT))]
    [XmlInclude(typeof(DRG7CONTENT))]
    [XmlType(Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    public class CP
    {
        private CP1CONTENT cP1Field;

        private CP2CONTENT cP2Field;

        private CP3CONTENT cP3Field;

        private CP4CONTENT cP4Field;

        private CP5CONTENT cP5Field;

        private CP6CONTENT cP6Field;

        [XmlElement("CP.1")]
        public CP1CONTENT CP1
        {
            get { return cP1Field; }
            set { cP1Field = value; }
        }

        [XmlElement("CP.2")]
        public CP2CONTENT CP2
        {
            get { return cP2Field; }
            set { cP2Field = value; }
        }

        [XmlElement("CP.3")]
        public CP3CONTENT CP3
        {
            get { return cP3Field; }
            set { cP3Field = value; }
        }

        [XmlElement("CP.4")]
        public CP4CONTENT CP4
        {
            get { return cP4Field; }
            set { cP4Field = value; }
        }

        [XmlElement("CP.5")]
        public CP5CONTENT CP5
        {
            get { return cP5Field; }
            set { cP5Field = value; }
        }

        [XmlElement("CP.6")]
        public CP6CONTENT CP6
        {
            get { return cP6Field; }
            set { cP6Field = value; }
        }
    }

    [XmlType(TypeName = "PRC.5.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    public class PRC5CONTENT : CP
    {
        private string itemField;

        private string typeField;

        private string longNameField;

        public PRC5CONTENT()
        {
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1442524538 ^ -1442491172);

            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1719029881 ^ 1719129325);

            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-561591851 ^ -1524380869 ^ 2074379822);
        }

        [XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    [XmlType(TypeName = "IN1.41.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [Serializable]
    public class IN141CONTENT : CP
    {
        private string itemField;

        private string typeField;

        private string longNameField;

        public IN141CONTENT()
        {
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1960146160 ^ 890718490 ^ 1103346574);

            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-1297554220 + 797064885) ^ -500521187);

            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1320800736 >> 3 ^ -165067862);
        }

        [XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    [XmlType(TypeName = "IN1.40.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DesignerCategory("code")]
    [Serializable]
    public class IN140CONTENT : CP
    {
        private string itemField;

        private string typeField;

        private string longNameField;

        public IN140CONTENT()
        {
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1468555935 ^ -1468654599);

            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(579292192 ^ 579258548);

            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1008694028 ^ -1008661930);
        }

        [XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [XmlType(TypeName = "IN1.38.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    [Serializable]
    public class IN138CONTENT : CP
    {
        private string itemField;

        private string typeField;

        private string longNameField;

        public IN138CONTENT()
        {
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-(-1350554416)) ^ 1350456806);

            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-942680934 ^ -942780402);

            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(1959172098 - -552454034) ^ -1783244428);
        }

        [XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [XmlType(TypeName = "IN1.37.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    [Serializable]
    public class IN137CONTENT : CP
    {
        private string itemField;

        private string typeField;

        private string longNameField;

        public IN137CONTENT()
        {
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1188341936 ^ -1188376482);

            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1368448071 ^ 1368479955);

            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1960146160 ^ 890718490 ^ 1103346418);
        }

        [XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    [DebuggerStepThrough]
    [XmlType(TypeName = "GT1.27.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [Serializable]
    public class GT127CONTENT : CP
    {
        private string itemField;

        private string typeField;

        private string longNameField;

        public GT127CONTENT()
        {
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1517782117 ^ -1517683547);

            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1719029881 ^ 1719129325);

            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1517782117 ^ -1517683501);
        }

        [XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    [DebuggerStepThrough]
    [XmlType(TypeName = "GP2.13.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [Serializable]
    public class GP213CONTENT : CP
    {
        private string itemField;

        private string typeField;

        private string longNameField;

        public GP213CONTENT()
        {
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-735089896 ^ 295624229 ^ -978308429);

            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-273439529 ^ -273539005);

            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1526880389 << 6 ^ -1063803174);
        }

        [XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [XmlType(TypeName = "GP2.11.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [Serializable]
    public class GP211CONTENT : CP
    {
        private string itemField;

        private string typeField;

        private string longNameField;

        public GP211CONTENT()
        {
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-735089896 ^ 295624229 ^ -978308475);

            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-940139190 ^ -940107298);

            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(392017775 ^ 391917739);
        }

        [XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [XmlType(TypeName = "GP2.3.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    public class GP23CONTENT : CP
    {
        private string itemField;

        private string typeField;

        private string longNameField;

        public GP23CONTENT()
        {
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1062217987 ^ -1062317821);

            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1807827783 << 6 ^ 263105236);

            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1945463378 ^ -1945428572);
        }

        [XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    [XmlType(TypeName = "GP1.5.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [Serializable]
    public class GP15CONTENT : CP
    {
        private string itemField;

        private string typeField;

        private string longNameField;

        public GP15CONTENT()
        {
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1325364367 ^ -1325330437);

            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(249853045 ^ 249950433);

            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-942680934 ^ -942780410);
        }

        [XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [XmlType(TypeName = "FT1.22.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [Serializable]
    public class FT122CONTENT : CP
    {
        private string itemField;

        private string typeField;

        private string longNameField;

        public FT122CONTENT()
        {
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1719029881 ^ 1719130211);

            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-(-1075899596)) ^ 1075931224);

            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1023816369 ^ 1023916693);
        }

        [XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [GeneratedCode("System.Xml", "4.7.2556.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(TypeName = "FT1.15.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [Serializable]
    public class FT115CONTENT : CP
    {
        private string itemField;

        private string typeField;

        private string longNameField;

        public FT115CONTENT()
        {
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(~349134070 ^ -349099213);

            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-547087695 ^ -546988507);

            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(1214013740 + 1865348467) ^ -1215635749);
        }

        [XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [GeneratedCode("System.Xml", "4.7.2556.0")]
    [DebuggerStepThrough]
    [XmlType(TypeName = "FT1.12.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DesignerCategory("code")]
    [Serializable]
    public class FT112CONTENT : CP
    {
        private string itemField;

        private string typeField;

        private string longNameField;

        public FT112CONTENT()
        {
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1275973161 ^ 1275872833);

            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-2033717007 - -1186520285) ^ -847165094);

            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(~-1289273261 ^ 1289304030);
        }

        [XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [GeneratedCode("System.Xml", "4.7.2556.0")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(TypeName = "FT1.11.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [Serializable]
    public class FT111CONTENT : CP
    {
        private string itemField;

        private string typeField;

        private string longNameField;

        public FT111CONTENT()
        {
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1295197970 >> 3 ^ -161999947);

            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(338288877 + 447394986) ^ 785715459);

            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-(-488478113)) ^ 488381715);
        }

        [XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }

    [XmlType(TypeName = "DRG.9.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2556.0")]
    [DebuggerStepThrough]
    [Serializable]
    public class DRG9CONTENT : CP
    {
        private string itemField;

        private string typeField;

        private string longNameField;

        public DRG9CONTENT()
        {
            itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-664528245 ^ -664432005);

            typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(99484867 << 2 ^ 398038936);

            longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(~2045895236 ^ -2045799103);
        }

        [XmlAttribute]
        public string Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [XmlAttribute]
        public string LongName
        {
            get { return longNameField; }
            set { longNameField = value; }
        }
    }
}
