namespace MilleUpdater
{
    /// <summary>
    /// Steps and modes of the license and component update flow.
    /// </summary>
    public enum LicenseAction
    {
        update,

        disable,

        //Verifica solo se ci sono aggiornamenti da scaricare
        check_component_update,

        //Verifica se ci sono nuove licenze disponibili
        check_license_avaibility,

        //Mostra la finestra con i componenti da aggiornare
        show_component_update,

        //Scarica i componenti da aggiornare
        download_component_update,

        //I componenti sono gia stati selezionati
        selected
    }

    public enum ProjecUpdateStatus
    {
        Updated,

        Avaible,

        NotAvaible
    }
}
