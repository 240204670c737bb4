namespace BrabeVio.InvioSarServiceReference;

/// <summary>
/// Every member is a string, including the acceptance date and the file size, so the receipt keeps
/// values as received and nothing here parses or checks them.
/// </summary>
public class RicevutaSAC
{
    private string protocolloField;

    private string dataAccoglienzaField;

    private string nomeFileAllegatoField;

    private string dimensioneFileAllegatoField;

    private string codiceEsitoField;

    private string descrizioneEsitoField;

    public string protocollo
    {
        get
        {
            return protocolloField;
        }
        set
        {
            protocolloField = value;
        }
    }

    public string dataAccoglienza
    {
        get
        {
            return dataAccoglienzaField;
        }
        set
        {
            dataAccoglienzaField = value;
        }
    }

    public string nomeFileAllegato
    {
        get
        {
            return nomeFileAllegatoField;
        }
        set
        {
            nomeFileAllegatoField = value;
        }
    }

    public string dimensioneFileAllegato
    {
        get
        {
            return dimensioneFileAllegatoField;
        }
        set
        {
            dimensioneFileAllegatoField = value;
        }
    }

    public string codiceEsito
    {
        get
        {
            return codiceEsitoField;
        }
        set
        {
            codiceEsitoField = value;
        }
    }

    public string descrizioneEsito
    {
        get
        {
            return descrizioneEsitoField;
        }
        set
        {
            descrizioneEsitoField = value;
        }
    }

    /// <summary>
    /// The guard runs on every construction, including when a serializer creates an empty receipt
    /// before filling its properties.
    /// </summary>
    public RicevutaSAC()
    {
        BrabeVio.Protection.RuntimeGuard.Initialize();
    }
}
