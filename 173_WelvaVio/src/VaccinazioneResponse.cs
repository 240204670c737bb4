/*
 * Plain data holders with no logic of their own: each class keeps private backing fields behind
 * get/set properties, and VaccinazioneResponse nests an Allegato so one response carries a byte
 * payload with its name and MIME type.
 */
using System;
using System.Collections.Generic;

namespace WelvaVio
{
    /// <summary>
    /// Both properties start null, so richiestaVaccinoDTOList must be assigned before items can be
    /// added.
    /// </summary>
    public class VaccinazioneResponse_old
    {
        private AnagraficaBeneficiarioDTO _AnagraficaBeneficiarioDTO;
        private List<RichiestaVaccinoDTOList> _richiestaVaccinoDTOList;
        public AnagraficaBeneficiarioDTO anagraficaBeneficiarioDTO { get => _AnagraficaBeneficiarioDTO; set => _AnagraficaBeneficiarioDTO = value; }
        public List<RichiestaVaccinoDTOList> richiestaVaccinoDTOList { get => _richiestaVaccinoDTOList; set => _richiestaVaccinoDTOList = value; }
    }

    public class Allegato
    {
        private byte[] _blob;
        private String _nome;
        private String _mimetype;

        /// <summary>
        /// The setter stores the array reference itself, so later changes to the caller's array
        /// show up here.
        /// </summary>
        public byte[] blob { get => _blob; set => _blob = value; }
        public string nome { get => _nome; set => _nome = value; }
        public string mimetype { get => _mimetype; set => _mimetype = value; }
    }

    /// <summary>
    /// All three fields start null until assigned.
    /// </summary>
    public class VaccinazioneResponse
    {
        private string _idSomministrazione;
        private Allegato _allegato;

        private string _messaggioAggiuntivo;
        public string idSomministrazione { get => _idSomministrazione; set => _idSomministrazione = value; }
        public Allegato allegato { get => _allegato; set => _allegato = value; }
        public string messaggioAggiuntivo { get => _messaggioAggiuntivo; set => _messaggioAggiuntivo = value; }
    }


}
