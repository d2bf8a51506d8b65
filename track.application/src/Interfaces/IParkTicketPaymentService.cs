/*
 * Defines the contract for pricing a parking ticket identified by a payload and for recording its
 * payment. The result types carry a success flag, an error message and a status code. Quote
 * returns ticket details and the amount due, and MarkPaid takes the payload with the paid amount
 * and a document id.
 */
using System;

namespace track.application.Interfaces;

/// <summary>
/// Prices a parking ticket read from its payload and marks it paid.
/// </summary>
public interface IParkTicketPaymentService
{
    ParkTicketQuoteResult Quote(string payload);

    ParkTicketPaidResult MarkPaid(ParkTicketPaidCommand command);
}

public sealed class ParkTicketQuoteResult
{
    public bool Success { get; init; }
    public string Error { get; init; } = "";
    /// <summary>
    /// This defaults to 400, so a result built with only Success and Error reads as a bad request
    /// unless the producer sets another code.
    /// </summary>
    public int StatusCode { get; init; } = 400;
    public int NPedido { get; init; }
    public string ArticleCode { get; init; } = "";
    public DateTime IssuedAt { get; init; }
    public decimal DueAmount { get; init; }
    public bool AlreadyPaid { get; init; }
    public bool AlreadyExit { get; init; }
}

public sealed class ParkTicketPaidCommand
{
    public string? Payload { get; init; }
    public decimal AmountPaid { get; init; }
    public string? DocumentId { get; init; }
}

public sealed class ParkTicketPaidResult
{
    public bool Success { get; init; }
    public bool AlreadyPaid { get; init; }
    public int NPedido { get; init; }
    public string Error { get; init; } = "";
    public int StatusCode { get; init; } = 400;
}
