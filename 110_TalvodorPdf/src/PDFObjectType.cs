using System;
using System.Collections.Generic;

namespace Talvodor.Pdf
{
    ///
    /// <summary>
    ///  PDF Object Type
    /// </summary>
    ///
    public enum PDFObjectType
    {
        ///
        /// <summary>
        /// Null object type
        /// </summary>
        ///
        eNull = 0,
        ///
        /// <summary>
        /// Boolean value type
        /// </summary>
        ///
        eTypeBoolean = 1,
        ///
        /// <summary>
        /// Integer value type
        /// </summary>
        ///
        eTypeInteger = 2,
        ///
        /// <summary>
        /// Real value type
        /// </summary>
        ///
        eTypeReal = 3,
        ///
        /// <summary>
        /// String value type
        /// </summary>
        ///
        eTypeString = 4,
        ///
        /// <summary>
        /// Name value type
        /// </summary>
        ///
        eTypeName = 5,
        ///
        /// <summary>
        /// Array value type
        /// </summary>
        ///
        eTypeArray = 6,
        ///
        /// <summary>
        /// Dictionary object type
        /// </summary>
        ///
        eTypeDictionary = 7,
        ///
        /// <summary>
        /// Stream object type
        /// </summary>
        ///
        eTypeStream = 8,
        ///
        /// <summary>
        /// Indirect object type
        /// </summary>
        ///
        eTypeIndirect = 9
    }
}
