/*
 * Holds one record of the BarCode table as four read-write properties over backing fields, with no
 * checks or logic of its own; BarcodeDao fills it from query rows and binds its values into insert
 * and update commands.
 */
using System;


namespace Barcode.Client
{
    public class Barcode
    {

        private System.String m_Stampante;
        public System.String Stampante
        {
            get { return this.m_Stampante; }
            set { this.m_Stampante = value; }
        }

        private System.String m_Valore;
        public System.String Valore
        {
            get { return this.m_Valore; }
            set { this.m_Valore = value; }
        }

        private System.Boolean m_OrdineInverso;
        public System.Boolean OrdineInverso
        {
            get { return this.m_OrdineInverso; }
            set { this.m_OrdineInverso = value; }
        }

        /// <summary>
        /// Stays at default(DateTime) when the stored DataUpd is null; Insert and Update overwrite
        /// it with the local time.
        /// </summary>
        private System.DateTime m_DataUpd;
        public System.DateTime DataUpd
        {
            get { return this.m_DataUpd; }
            set { this.m_DataUpd = value; }
        }

    }
}
