/*
 * Collects WIA property identifiers, intent values, error codes, bit masks, category identifiers
 * and format identifiers as named numbers and strings. It adds one helper that turns a
 * WIA.Property into readable text. serializeProperty reads the property's ID, name and value, then
 * reads each subtype detail in its own try block, so a property lacking one detail still yields
 * the rest. WiaHandlingSelect is a plain set of booleans nested here. All fields and the method
 * are static or const, and the static fields are initialized when the type is first used.
 */
using System;
using System.Text;
using WIA;
using System.Windows.Forms;

namespace GestioneAllegati.Tipi
{
    public class WiaConstants
    {
        /// <summary>
        /// The property IDs from here to WIA_DPS_PAGES are static int fields, not const, so they
        /// cannot serve as switch case labels and can be reassigned at run time; the ones declared
        /// const further down can serve as case labels.
        /// </summary>
        public static int WIA_DPS_DOCUMENT_HANDLING_CAPABILITIES = 3086;

        public static int WIA_DPS_DOCUMENT_HANDLING_STATUS = 3087;

        public static int WIA_DPS_DOCUMENT_HANDLING_SELECT = 3088;

        public static int WIA_DPS_SCAN_AHEAD_PAGES = 3094;

        public static int WIA_DPS_DOCUMENT_HANDLING_CAPACITY = 3089;

        public static int WIA_IPA_ITEM_FLAGS = 4101;

        public static int WIA_IPA_CHANNELS_PER_PIXEL = 4109;

        public static int WIA_IPA_ITEM_CATEGORY = 4125;

        public static int WIA_DPS_PAGES = 3096;

        /// <summary>
        /// Held as a string rather than an int, so code comparing it with an integer property ID
        /// must convert one side first.
        /// </summary>
        public static string WIA_IPA_FORMAT = "4106";

        /// <summary>
        /// Built from the const WIA_IPS_CUR_INTENT, so it holds "6146". This works even though the
        /// const is declared further down, since a const is substituted at compile time rather than
        /// initialized in order.
        /// </summary>
        public static string WIA_SCAN_COLOR_MODE = ((int)WiaConstants.WIA_IPS_CUR_INTENT).ToString();

        public const int WIA_DIP_STI_GEN_CAPABILITIES = 13;

        /// <summary>
        /// WIA_IPS_CUR_INTENT and the other const IDs below must stay const wherever code uses them
        /// in a switch case or in another constant.
        /// </summary>
        public const int WIA_IPS_CUR_INTENT = 6146;

        public const int WIA_IPS_PAGE_SIZE = 3097;

        public const int WIA_IPA_DEPTH = 4104;

        public const int WIA_HORIZONTAL_SCAN_RESOLUTION_DPI = 6147;

        public const int WIA_VERTICAL_SCAN_RESOLUTION_DPI = 6148;

        public const int WIA_HORIZONTAL_SCAN_START_PIXEL = 6149;

        public const int WIA_VERTICAL_SCAN_START_PIXEL = 6150;

        public const int WIA_HORIZONTAL_SCAN_SIZE_PIXELS = 6151;

        public const int WIA_VERTICAL_SCAN_SIZE_PIXELS = 6152;

        public const int WIA_SCAN_BRIGHTNESS_PERCENTS = 6154;

        public const int WIA_SCAN_CONTRAST_PERCENTS = 6155;

        /// <summary>
        /// Intent values combine an image-type part in the low four bits with a size or quality
        /// part from 65536 upward; for example, 65537 is colour (1) with minimize size (65536).
        /// </summary>
        public const int WIA_INTENT_NONE = 0;

        public const int WIA_INTENT_IMAGE_TYPE_COLOR = 1;

        public const int WIA_INTENT_IMAGE_TYPE_GRAYSCALE = 2;

        public const int WIA_INTENT_IMAGE_TYPE_TEXT = 4;

        /// <summary>
        /// Isolates the image-type part: 65537 &amp; 15 = 1, which is WIA_INTENT_IMAGE_TYPE_COLOR.
        /// These intent values must stay const because ItalianWIAType uses them as case labels.
        /// </summary>
        public const int WIA_INTENT_IMAGE_TYPE_MASK = 15;

        public const int WIA_INTENT_MINIMIZE_SIZE = 65536;

        public const int WIA_INTENT_MAXIMIZE_QUALITY = 131072;

        public const int WIA_INTENT_BEST_PREVIEW = 262144;

        /// <summary>
        /// Isolates the size part: 983040 covers the bits of 65536, 131072 and 262144, so 65537
        /// &amp; 983040 = 65536, which is WIA_INTENT_MINIMIZE_SIZE.
        /// </summary>
        public const int WIA_INTENT_SIZE_MASK = 983040;

        /// <summary>
        /// The error codes exceed int.MaxValue (2,147,483,647), so they are typed uint. Comparing
        /// one with a signed int code needs an unchecked cast of one side; otherwise a negative int
        /// never equals the large uint.
        /// </summary>
        public const uint WIA_ERROR_BUSY = 2149646342u;

        public const uint WIA_ERROR_COVER_OPEN = 2149646358u;

        public const uint WIA_ERROR_DEVICE_COMMUNICATION = 2149646346u;

        public const uint WIA_ERROR_DEVICE_LOCKED = 2149646349u;

        public const uint WIA_ERROR_EXCEPTION_IN_DRIVER = 2149646350u;

        public const uint WIA_ERROR_GENERAL_ERROR = 2149646337u;

        public const uint WIA_ERROR_INCORRECT_HARDWARE_SETTING = 2149646348u;

        public const uint WIA_ERROR_INVALID_COMMAND = 2149646347u;

        public const uint WIA_ERROR_INVALID_DRIVER_RESPONSE = 2149646351u;

        public const uint WIA_ERROR_ITEM_DELETED = 2149646345u;

        public const uint WIA_ERROR_LAMP_OFF = 2149646359u;

        public const uint WIA_ERROR_MAXIMUM_PRINTER_ENDORSER_COUNTER = 2149646369u;

        public const uint WIA_ERROR_MULTI_FEED = 2149646368u;

        public const uint WIA_ERROR_OFFLINE = 2149646341u;

        public const uint WIA_ERROR_PAPER_EMPTY = 2149646339u;

        public const uint WIA_ERROR_PAPER_JAM = 2149646338u;

        public const uint WIA_ERROR_PAPER_PROBLEM = 2149646340u;

        public const uint WIA_ERROR_WARMING_UP = 2149646343u;

        public const uint WIA_ERROR_USER_INTERVENTION = 2149646344u;

        public const uint WIA_S_NO_DEVICE_AVAILABLE = 2149646357u;

        /// <summary>
        /// Category identifiers assembled from their numeric parts. As static fields they are built
        /// once when the type initializes, and Guid equality compares them by value.
        /// </summary>
        public static Guid WIA_CATEGORY_FEEDER = new Guid(0xFE131934u, 0xF84C, 0x42AD, 141, 164, 97, 41, 205, 221, 114, 136);

        public static Guid WIA_CATEGORY_FLATBED = new Guid(0xFB607B1Fu, 0x43F3, 0x488B, 133, 91, 251, 112, 62, 195, 66, 166);

        public static Guid WIA_CATEGORY_FINISHED_FILE = new Guid(0xFF2B77CAu, 0xCF84, 0x432B, 167, 53, 58, 19, 13, 222, 42, 136);

        public static Guid WIA_CATEGORY_AUTO = new Guid(0xDEFE5FD8u, 0x6C97, 0x4DDE, 177, 30, 203, 80, 155, 39, 14, 17);

        /// <summary>
        /// Item-type flags, each a single bit. serializeProperty tests them from this highest one
        /// down and names only the first one set, so their order there matters.
        /// </summary>
        public static int WiaItemTypeProgrammableDataSource = 524288;

        public static int WiaItemTypeDocument = 262144;

        public static int WiaItemTypeTransfer = 8192;

        public static int WiaItemTypeAnalyze = 16;

        public static int WiaItemTypeRoot = 8;

        public static int WiaItemTypeFolder = 4;

        public static int WiaItemTypeFile = 2;

        public static int WiaItemTypeImage = 1;

        /// <summary>
        /// Zero has no bit to test with &amp;, so serializeProperty has no branch for it.
        /// </summary>
        public static int WiaItemTypeFree = 0;

        /// <summary>
        /// Single-bit masks tested with &amp; against a flags value; for instance, 5 contains
        /// FEED_READY (1) and DUP_READY (4). The groups from here on reuse the same bit values, so
        /// FEED_READY, FEEDER and FEED are all 1, and a mask only means something against the flags
        /// its own group is read from.
        /// </summary>
        public static uint FEED_READY = 1u;

        public static uint FLAT_READY = 2u;

        public static uint DUP_READY = 4u;

        public static uint FLAT_COVER_UP = 8u;

        public static uint PATH_COVER_UP = 16u;

        public static uint PAPER_JAM = 32u;

        public static uint FILM_TPA_READY = 64u;

        public static uint STORAGE_READY = 128u;

        public static uint STORAGE_FULL = 256u;

        public static uint MULTIPLE_FEED = 512u;

        public static uint DEVICE_ATTENTION = 1024u;

        public static uint LAMP_ERR = 2048u;

        public static uint IMPRINTER_READY = 4096u;

        public static uint ENDORSER_READY = 8192u;

        public static uint BARCODE_READER_READY = 16384u;

        public static uint PATCH_CODE_READER_READY = 32768u;

        public static uint MICR_READER_READY = 65536u;

        /// <summary>
        /// Options in this group combine with OR to select several at once, for example DUPLEX |
        /// FRONT_ONLY = 4 | 32 = 36.
        /// </summary>
        public static uint FEEDER = 1u;

        public static uint FLATBED = 2u;

        public static uint DUPLEX = 4u;

        public static uint FRONT_FIRST = 8u;

        public static uint BACK_FIRST = 16u;

        public static uint FRONT_ONLY = 32u;

        public static uint BACK_ONLY = 64u;

        public static uint NEXT_PAGE = 128u;

        public static uint PREFEED = 256u;

        public static uint AUTO_ADVANCE = 512u;

        public static uint ADVANCED_DUPLEX = 1024u;

        /// <summary>
        /// Page-size codes are plain values, not bits: A4 is 0, so it cannot be detected with
        /// &amp;.
        /// </summary>
        public static uint WIA_PAGE_A4 = 0u;

        public static uint WIA_PAGE_ISO_A3 = 10u;

        public static uint WIA_PAGE_ISO_A5 = 11u;

        public static uint WIA_PAGE_ISO_A10 = 16u;

        /// <summary>
        /// Capability bits; the jump from ADVANCED_DUP (8192) to AUTO_SOURCE (32768) leaves 16384
        /// without a name here.
        /// </summary>
        public static uint FEED = 1u;

        public static uint FLAT = 2u;

        public static uint DUP = 4u;

        public static uint DETECT_FLAT = 8u;

        public static uint DETECT_SCAN = 16u;

        public static uint DETECT_FEED = 32u;

        public static uint DETECT_DUP = 64u;

        public static uint DETECT_FEED_AVAIL = 128u;

        public static uint DETECT_DUP_AVAIL = 256u;

        public static uint FILM_TPA = 512u;

        public static uint DETECT_FILM_TPA = 1024u;

        public static uint STOR = 2048u;

        public static uint DETECT_STOR = 4096u;

        public static uint ADVANCED_DUP = 8192u;

        public static uint AUTO_SOURCE = 32768u;

        public static uint IMPRINTER = 65536u;

        public static uint ENDORSER = 131072u;

        public static uint BARCODE_READER = 262144u;

        public static uint PATCH_CODE_READER = 524288u;

        public static uint MICR_READER = 1048576u;

        /// <summary>
        /// Format identifiers as braced GUID strings, compared as text rather than as Guid values.
        /// </summary>
        public static string wiaFormatBMP = "{B96B3CAB-0728-11D3-9D7B-0000F81EF32E}";

        public static string wiaFormatPNG = "{B96B3CAF-0728-11D3-9D7B-0000F81EF32E}";

        public static string wiaFormatGIF = "{B96B3CB0-0728-11D3-9D7B-0000F81EF32E}";

        public static string wiaFormatJPEG = "{B96B3CAE-0728-11D3-9D7B-0000F81EF32E}";

        public static string wiaFormatTIFF = "{B96B3CB1-0728-11D3-9D7B-0000F81EF32E}";

        /// <summary>
        /// This one is in lower case unlike the others, so matching it against an upper-case string
        /// needs a case-insensitive comparison.
        /// </summary>
        public static string wiaFormatPDFA = "{9980bd5b-3463-43c7-bdca-3caa146f229f}";

        public static string wiaFormatRaw = "{6F120719-F1A8-4E07-9ADE-9B64C63A3DCC}";

        /// <summary>
        /// Event identifiers in the same braced string form.
        /// </summary>
        public static string wiaEventScanImage = "{A6C5A715-8C6E-11D2-977A-0000F87A926F}";

        public static string wiaEventDeviceConnected = "{A28BBADE-64B6-11D2-A231-00C04FA31809}";

        public static string wiaEventDeviceDisconnected = "{143E4E83-6497-11D2-A231-00C04FA31809}";

        /// <summary>
        /// Builds a multi-line description. It starts with "ID - Name: value", then adds an
        /// item-type name when the property is the item flags, then subtype, min and max. After a
        /// line break come step and default, and finally the list of allowed values. Each optional
        /// part sits in its own try block whose failure is ignored, so a property without that
        /// detail simply lacks that part.
        /// </summary>
        public static string serializeProperty(WIA.Property properti)
        {
            StringBuilder property = new StringBuilder();
            property.Append(properti.PropertyID + " - ");
            property.Append(properti.Name + ": ");
            Object valore = properti.Value;
            // A null value leaves an empty string after the colon rather than throwing.
            property.AppendLine(valore != null ? valore.ToString() : String.Empty);
            try
            {
                // Only the first set flag from highest to lowest is named. Flags 262145 (Document
                // 262144 plus Image 1) fail the 524288 test, pass the 262144 test and print only
                // WiaItemTypeDocument. A value that Convert.ToInt32 cannot convert throws, and the
                // surrounding catch skips the flag name.
                if (((int)properti.PropertyID == WiaConstants.WIA_IPA_ITEM_FLAGS) && (valore != null))
                {
                    int flags = Convert.ToInt32(valore);
                    if ((flags & WiaConstants.WiaItemTypeProgrammableDataSource) == WiaConstants.WiaItemTypeProgrammableDataSource)
                    {
                        property.AppendLine(" WiaItemTypeProgrammableDataSource");
                    }
                    else if ((flags & WiaConstants.WiaItemTypeDocument) == WiaConstants.WiaItemTypeDocument)
                    {
                        property.AppendLine(" WiaItemTypeDocument");
                    }
                    else if ((flags & WiaConstants.WiaItemTypeTransfer) == WiaConstants.WiaItemTypeTransfer)
                    {
                        property.AppendLine(" WiaItemTypeTransfer");
                    }
                    else if ((flags & WiaConstants.WiaItemTypeAnalyze) == WiaConstants.WiaItemTypeAnalyze)
                    {
                        property.AppendLine(" WiaItemTypeAnalyze");
                    }
                    else if ((flags & WiaConstants.WiaItemTypeRoot) == WiaConstants.WiaItemTypeRoot)
                    {
                        property.AppendLine(" WiaItemTypeRoot");
                    }
                    else if ((flags & WiaConstants.WiaItemTypeFolder) == WiaConstants.WiaItemTypeFolder)
                    {
                        property.AppendLine(" WiaItemTypeFolder");
                    }
                    else if ((flags & WiaConstants.WiaItemTypeFile) == WiaConstants.WiaItemTypeFile)
                    {
                        property.AppendLine(" WiaItemTypeFile");
                    }
                    else if ((flags & WiaConstants.WiaItemTypeImage) == WiaConstants.WiaItemTypeImage)
                    {
                        property.AppendLine(" WiaItemTypeImage");
                    }
                }
            }
            catch { }
            // Reading a subtype detail that the property does not have can throw; the empty catch
            // drops only that piece and moves on.
            try 
            {
                property.Append("SubType: " + properti.SubType.ToString() + " - ");
            }
            catch { }
            try
            {
                property.Append("Min: " + properti.SubTypeMin.ToString() + " - ");
            }
            catch { }
            try
            {
                property.Append("Max: " + properti.SubTypeMax.ToString() + " - ");
            }
            catch { }
            // Ends the first detail line, so step and default start on a new line.
            property.AppendLine();
            try 
	        {
                property.Append("Step: " + properti.SubTypeStep.ToString() + " - ");	    
	        }
	        catch
	        {}
            try 
            {
                property.Append("Default: " + properti.SubTypeDefault.ToString() + " - ");	    
            }
            catch
            {}
	        try
	        {
               
                // Lists every non-null allowed value, each followed by " ; ". If SubTypeValues
                // cannot be read, the "SubType Values:" header is skipped too, since it is
                // appended after the read.
                WIA.Vector valueVector = properti.SubTypeValues;
                property.AppendLine("SubType Values:");
                foreach (Object value in valueVector)
                {
                    if (value != null)
                    {
                        property.Append(value.ToString() + " ; ");
                    }
                }
	        }
	        catch
	        {}
            string serialized = property.ToString();
            return serialized;
        }

        /// <summary>
        /// Plain holder of public boolean fields with no logic. All fields start false, and nothing
        /// here converts the holder to or from the uint masks above.
        /// </summary>
        public class WiaHandlingSelect
        {
            /// <summary>
            /// Fields marked Obsolete raise a warning wherever code reads or writes them, which
            /// flags any use of feeder, flatbed, nextPage, prefeed and autoAdvance.
            /// </summary>
            [Obsolete]
            public bool feeder;
            [Obsolete]
            public bool flatbed;
            public bool duplex;
            public bool frontFirst;
            public bool backFirst;
            public bool frontOnly;
            public bool backOnly;
            [Obsolete]
            public bool nextPage;
            [Obsolete]
            public bool prefeed;
            [Obsolete]
            public bool autoAdvance;
            public bool advanceDuplex;
        }
    }
}
