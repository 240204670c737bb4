/*
 * Pair of long quota values, SpazioComprato and SpazioUsato, both starting at zero and written by
 * XmlSerializer as elements with the same names. It uses the same two names as SizeResponse, but
 * unlike SizeResponse it has explicit fields and XML attributes.
 */
using System;

namespace CommonLib
{
    [Serializable]
    public class UserQuota
    {
        protected long _spazioComprato;
        protected long _spazioUsato;
        public UserQuota()
        {
        }
        [System.Xml.Serialization.XmlElement("SpazioComprato")]
        public long SpazioComprato
        {
            get
            {
                return _spazioComprato;
            }
            set
            {
                _spazioComprato = value;
            }
        }

        [System.Xml.Serialization.XmlElement("SpazioUsato")]
        public long SpazioUsato
        {
            get
            {
                return _spazioUsato;
            }
            set
            {
                _spazioUsato = value;
            }
        }

    }
}
