using System.Collections.Generic;
using Freenet.Commons;


namespace FreenetClient.Commons
{
    /// <summary>
    /// INterfaccia per parlare con freenet
    /// </summary>
    public interface IFreenetPractitioner
    {
        /// <summary>
        /// metodo per restiuire la lista dei practitioners in un gruppo
        /// </summary>
        /// <param name="url">freenet baseUrl</param>
        /// <param name="token">token di freenet ottenuto tramite auth</param>
        List<Medico> GetGruppo(string url, string token);


    }


}
