/*
 * Holds an Id and a Nome as plain strings, with getters and setters that store and return each
 * value unchanged, so both stay null until something assigns them.
 */
namespace Freenet.Commons
{
    using System;

    public class Cartella
    {
        private String id;
        private String nome;

        public String Id
        {
            get
            {
                return this.id;
            }

            set
            {
                this.id = value;
            }
        }

        public String Nome
        {
            get
            {
                return this.nome;
            }

            set
            {
                this.nome = value;
            }
        }
    }
}
