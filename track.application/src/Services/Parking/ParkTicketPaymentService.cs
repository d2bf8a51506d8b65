/*
 * Prices and settles parking tickets. Quote and MarkPaid both resolve the ticket from a payload
 * that ParkAccessTicketPayload parses (found by NPedido) or from a bare ticket Guid. Both reject
 * tickets already used at exit, then compute the amount due from the ticket's tariff tables, steps
 * and holidays up to the current local time. ParkExitPayment then evaluates whether exit is
 * allowed. Quote may clear a payment the evaluation flags as expired and saves that change.
 * MarkPaid saves a payment only when the amount matches the amount due within one cent and, when
 * something is due, a document id is given.
 */
using track.application.Interfaces;
using track.domain.Entities;
using System;

namespace track.application.Services.Parking;

/// <summary>
/// Orquestrador de pagamentos de ticket Park.
///
/// Calcula o valor em dívida pela tarifa do ticket e permite marcá-lo como pago
/// caso o valor pago corresponda ao calculado.
/// </summary>
public sealed class ParkTicketPaymentService : IParkTicketPaymentService
{
    /// <summary>
    /// A difference exactly equal to this value is accepted. For a due of 2.50, a payment of 2.51
    /// passes and 2.52 fails.
    /// </summary>
    private const decimal AmountTolerance = 0.01m;

    private readonly IParkKioskRepository _parkKioskRepository;
    private readonly ICrudService _crudService;

    public ParkTicketPaymentService(
        IParkKioskRepository parkKioskRepository,
        ICrudService crudService)
    {
        _parkKioskRepository = parkKioskRepository;
        _crudService = crudService;
    }

    // ── Leitura de ticket ────────────────────────────────────────────────────

    public ParkTicketQuoteResult Quote(string payload)
    {
        // Resolution failures keep their own status: 400 for an unreadable payload and 404 for an
        // unknown ticket.
        if (!TryResolveTicket(payload, out var ticket, out var err, out var status))
            return Fail(err, status);
        // A nonzero AlreadyExit ends the quote with 409 but still returns the ticket's identifying
        // details.
        if (ticket.AlreadyExit != 0)
        {
            return new ParkTicketQuoteResult
            {
                Success = false,
                Error = "Ticket já utilizado na saída.",
                StatusCode = 409,
                NPedido = ticket.NPedido ?? 0,
                ArticleCode = ticket.PosArticleCode ?? "",
                IssuedAt = ticket.IssuedAt,
                AlreadyExit = true
            };
        }
        if (!TryCalculateDue(ticket, DateTime.Now, out var due, out var evaluation, out var calcError))
            return Fail(calcError, 409);

        // When the earlier payment has expired, PaidAt is cleared and saved, and the flow
        // continues as unpaid, so the caller gets a fresh amount due. The update result is not
        // checked.
        if (evaluation.ClearExpiredPayment && ticket.PaidAt.HasValue)
        {
            ticket.PaidAt = null;
            ticket.UpdatedAt = DateTime.Now;
            _parkKioskRepository.UpdateParkTicket(ticket);
        }

        // A valid payment still inside the exit window is reported as 409 with AlreadyPaid and the
        // current amount due.
        if (ticket.PaidAt.HasValue && evaluation.AllowExit)
        {
            return new ParkTicketQuoteResult
            {
                Success = false,
                Error = "Ticket já pago.",
                StatusCode = 409,
                NPedido = ticket.NPedido ?? 0,
                ArticleCode = ticket.PosArticleCode ?? "",
                IssuedAt = ticket.IssuedAt,
                DueAmount = due,
                AlreadyPaid = true
            };
        }

        return new ParkTicketQuoteResult
        {
            Success = true,
            StatusCode = 200,
            NPedido = ticket.NPedido ?? 0,
            ArticleCode = ticket.PosArticleCode ?? "",
            IssuedAt = ticket.IssuedAt,
            DueAmount = due,
            AlreadyPaid = false,
            AlreadyExit = false
        };
    }

    // ── Pagamento ────────────────────────────────────────────────────────────

    public ParkTicketPaidResult MarkPaid(ParkTicketPaidCommand command)
    {
        // A null command becomes an empty one, whose null Payload then fails resolution with 400.
        command ??= new ParkTicketPaidCommand();
        if (!TryResolveTicket(command.Payload, out var ticket, out var err, out var status))
            return new ParkTicketPaidResult { Success = false, Error = err, StatusCode = status };
        if (ticket.AlreadyExit != 0)
            return new ParkTicketPaidResult { Success = false, Error = "Ticket já utilizado na saída.", StatusCode = 409, NPedido = ticket.NPedido ?? 0 };

        var now = DateTime.Now;
        if (!TryCalculateDue(ticket, now, out var due, out var evaluation, out var calcError))
            return new ParkTicketPaidResult { Success = false, Error = calcError, StatusCode = 409, NPedido = ticket.NPedido ?? 0 };

        // Repeating the call for a ticket already paid within its window reports success with
        // AlreadyPaid and writes nothing.
        if (ticket.PaidAt.HasValue && evaluation.AllowExit)
            return new ParkTicketPaidResult { Success = true, StatusCode = 200, AlreadyPaid = true, NPedido = ticket.NPedido ?? 0 };

        // Valor cobrado deve corresponder ao calculado pela tarifa (tolerância de 1 cêntimo).
        var paid = command.AmountPaid < 0m ? 0m : command.AmountPaid;
        // Negative amounts count as 0. For example, with due 0 any amount from 0.01 down to a
        // negative value is accepted.
        if (Math.Abs(paid - due) > AmountTolerance)
            return new ParkTicketPaidResult { Success = false, Error = "Valor pago não corresponde ao valor em dívida.", StatusCode = 409, NPedido = ticket.NPedido ?? 0 };
        // With nothing due, the payment is saved without a document and the existing
        // PaidDocumentId is kept.
        if (due > 0 && string.IsNullOrWhiteSpace(command.DocumentId))
            return new ParkTicketPaidResult { Success = false, Error = "Ticket só fica pago com documento LogicPOS.", StatusCode = 409, NPedido = ticket.NPedido ?? 0 };

        ticket.PaidAt = now;
        // Stores the tariff amount rather than the amount sent, so a payment accepted within the
        // tolerance is recorded at the exact amount due.
        ticket.AmountPaid = due;
        ticket.PaidDocumentId = string.IsNullOrWhiteSpace(command.DocumentId) ? ticket.PaidDocumentId : command.DocumentId.Trim();
        ticket.UpdatedAt = now;
        // A failed save returns 500, and the ticket fields changed above are not saved.
        if (!_parkKioskRepository.UpdateParkTicket(ticket))
            return new ParkTicketPaidResult { Success = false, Error = "Não foi possível gravar o pagamento.", StatusCode = 500, NPedido = ticket.NPedido ?? 0 };

        return new ParkTicketPaidResult { Success = true, StatusCode = 200, AlreadyPaid = false, NPedido = ticket.NPedido ?? 0 };
    }

    // ── Helpers ──────────────────────────────────────────────────────────────

    private bool TryResolveTicket(string? payload, out ParkTicketDto ticket, out string error, out int status)
    {
        // On failure, ticket is left null, so callers must check the return value before using it.
        ticket = null!;
        error = "";
        status = 400;
        if (ParkAccessTicketPayload.TryParse(payload, out var parsed))
        {
            // Takes the first ticket whose NPedido matches the parsed value.
            ticket = _crudService.GetByColumn<ParkTicketDto>(parsed.NPedido, nameof(ParkTicketDto.NPedido)).FirstOrDefault();
            if (ticket == null)
            {
                error = "Ticket não encontrado.";
                status = 404;
                return false;
            }
            return true;
        }

        // The payload is trimmed before parsing, and an all-zero Guid counts as invalid.
        if (Guid.TryParse(payload?.Trim(), out var guid) && guid != Guid.Empty)
        {
            ticket = _parkKioskRepository.GetParkTicket(guid);
            if (ticket == null)
            {
                error = "Ticket não encontrado.";
                status = 404;
                return false;
            }
            return true;
        }

        error = "Payload inválido.";
        return false;
    }

    private bool TryCalculateDue(
        ParkTicketDto ticket,
        DateTime now,
        out decimal due,
        out ParkExitEvaluation evaluation,
        out string error)
    {
        due = 0m;
        evaluation = new ParkExitEvaluation();
        error = "";
        // A missing, empty or soft-deleted tariff fails, leaving due at 0 and a default
        // evaluation.
        if (!ticket.IdParkingTariffs.HasValue || ticket.IdParkingTariffs.Value == Guid.Empty)
        {
            error = "Tarifa não configurada no ticket.";
            return false;
        }
        var tariffId = ticket.IdParkingTariffs.Value;
        var tariff = _crudService.Get<ParkingTariffDto>(tariffId);
        if (tariff == null || tariff.DeletedAt.HasValue)
        {
            error = "Tarifa não configurada.";
            return false;
        }
        var tables = _parkKioskRepository.GetTariffTables(tariffId);
        var steps = _parkKioskRepository.GetTariffSteps(tariffId);
        var holidays = _parkKioskRepository.GetHolidays();
        // Charges from the ticket's IssuedAt up to the given now. MarkPaid uses the same now for
        // the calculation and for PaidAt.
        due = ParkTariffCalculator.CalculateDue(ticket.IssuedAt, now, tables, steps, holidays);
        // The tariff's ExitToleranceMinutes and the stored payment decide AllowExit and
        // ClearExpiredPayment.
        evaluation = ParkExitPayment.Evaluate(
            due,
            now,
            ticket.PaidAt,
            ticket.AmountPaid,
            tariff.ExitToleranceMinutes);
        return true;
    }

    private static ParkTicketQuoteResult Fail(string error, int status) =>
        new() { Success = false, Error = error, StatusCode = status };
}
