using System;

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Fornisce informazioni chiamante su azioni o eventi.
    /// </summary>
    sealed class CallerMemberNameAttribute : Attribute
    {
        /// <summary>
        /// Inizializza CallerMemberNameAttribute.
        /// </summary>
        public CallerMemberNameAttribute()
        {

        }
    }

    /// <summary>
    /// Fornisce informazioni chiamante su azioni o eventi.
    /// </summary>
    sealed class CallerFilePathAttribute : Attribute
    {
        /// <summary>
        /// Inizializza CallerFilePathAttribute.
        /// </summary>
        public CallerFilePathAttribute()
        {

        }
    }

    /// <summary>
    /// Fornisce informazioni chiamante su azioni o eventi.
    /// </summary>
    sealed class CallerLineNumberAttribute : Attribute
    {
        /// <summary>
        /// Inizializza CallerLineNumberAttribute.
        /// </summary>
        public CallerLineNumberAttribute()
        {

        }
    }
}
