/*
 * Mutable bean pairing a Codice with a Descrizione, exposed through INosologico.
 */
namespace Beans;

public class Nosologico : INosologico
{
    private string codice;
    private string descrizione;

    public string Codice { get => codice; set => codice = value; }
    public string Descrizione { get => descrizione; set => descrizione = value; }
}
