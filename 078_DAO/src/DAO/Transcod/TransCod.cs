/*
 * Looks up records in a DBF file through the native dedfox.dll object identified by handler. The
 * constructor creates the object, registers four upper-cased index tags, opens the file and
 * selects the code-plus-branch MW tag. Callers pick a tag with a SetTag method, call Seek with a
 * key, then Get fields of the found record. Dispose deletes the native object.
 */
using Elvetia.Millewin.Contract;
using System;
using System.Runtime.InteropServices;

namespace DAO.Transcod
{
    public class TransCod : ITransCod, IDisposable
    {
        public TransCod(string Filename)
	    {
            handler = NewDbfObj();

            // Index keys are built in upper case, so seek values must be upper-case concatenations
            // in the same order, for example TIPO_COD followed by CODICE_MW. The tags are
            // registered before the file is opened.
            ObjAddTag(handler, "TRA_CO_MW", "UPPER(TIPO_COD)+UPPER(CODICE_MW)", 0, 0);
            ObjAddTag(handler, "TRA_CO_ES", "UPPER(TIPO_COD)+UPPER(CODICE_ES)", 0, 0);
            ObjAddTag(handler, "TRA_CB_MW", "UPPER(TIPO_COD)+UPPER(CODICE_MW)+UPPER(BRANCA_MW)", 0, 0);
            ObjAddTag(handler, "TRA_CB_ES", "UPPER(TIPO_COD)+UPPER(CODICE_ES)+UPPER(BRANCA_ES)", 0, 0);

            ObjUse(handler, Filename);
            ObjSetTag(handler, "TRA_CB_MW");

	    }

        public void SetTagCodiceMw()
        {
            ObjSetTag(handler, "TRA_CO_MW");
        }

        public void SetTagCodiceEs()
        {
            ObjSetTag(handler, "TRA_CO_ES");
        }

        public void SetTagCodiceBrancaEs()
        {
            ObjSetTag(handler, "TRA_CB_ES");
        }

        public void SetTagCodiceBrancaMW()
        {
            ObjSetTag(handler, "TRA_CB_MW");
        }

        public bool Seek(string value)
        {
            // A nonzero native result means the key was found.
            return ObjSeek(handler, value) != 0;
        }

        public string Get(string FieldName)
        {
            unsafe
            {
                // A null field pointer gives an empty string, and trailing padding is trimmed.
                string tmp = new string(ObjFieldGet(handler, FieldName));
                if (!string.IsNullOrEmpty(tmp))
                {
                    tmp = tmp.TrimEnd();
                }
                return tmp;
            }

        }


        public void Dispose()
        {
            DeleteDbfObj(handler);
        }

        [DllImport("dedfox.dll")]
        private static extern int NewDbfObj();

        [DllImport("dedfox.dll")]
        private static extern int ObjAddTag(int h_dbf, string s_nome_tag, string s_espressione, int i_unico, int i_descend);

        [DllImport("dedfox.dll")]
        private static extern int ObjUse(int h_dbf, string fn_dbf);


        [DllImport("dedfox.dll")]
        private static extern int ObjSetTag(int h_dbf, string s_nome_tag);

        [DllImport("dedfox.dll")]
        private static extern int ObjSeek(int h_dbf, string s_seek);

        [DllImport("dedfox.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        internal static extern unsafe sbyte* ObjFieldGet(int h_dbf, string s_nome_campo);

        [DllImport("dedfox.dll")]
        private static extern void DeleteDbfObj(int h_dbf);

        /// <summary>
        /// Native handle from NewDbfObj, shared by every call, and valid until Dispose.
        /// </summary>
        int handler;

    }
}
