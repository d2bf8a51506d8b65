/*
 * Immutable value pairing NPedido with ArticleCode, both fixed once by the constructor.
 */
namespace track.application.Services.Parking;

public readonly struct ParkAccessTicketLookup
{
    public ParkAccessTicketLookup(int nPedido, string articleCode)
    {
        NPedido = nPedido;
        ArticleCode = articleCode;
    }

    public int NPedido { get; }
    public string ArticleCode { get; }
}
