using System;
using System.Collections.Generic;
using track.domain.Entities;

namespace track.application.Interfaces;

public interface IAlertRepository
{
    #region ESPECÍFICOS
    List<track.application.Dtos.Aggregates.EmployeeAlertWithAlertDto> GetEmployeeAlertWithAlertListDto(Guid idEmployee, Guid idAlertType);
    List<track.application.ViewModels.AlertEmailViewModel> GetAlertEmailViewModelList(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate);
    List<AlertsEmailDto> GetAlertsEmailListDtoBySendOnDate(string emailsToSend, string subjecToSend, string bodyToSend);
    /// <summary>
    /// Warnings configurados como aplicáveis diretamente ao funcionário (<c>IdEmployees</c> preenchido),
    /// ativos, com datas válidas e já publicados segundo <c>UtcShowDate</c>. Usado na tela de histórico de advertências.
    /// </summary>
    List<WarningDto> GetWarningListDtoByEmployee(Guid idEmployee);
    /// <summary>
    /// Warnings publicados (<c>UtcShowDate</c>) com ativo e datas válidas; ordenados por data de publicação (mais recentes primeiro).
    /// Usado na rota anónima de feed RSS dos alertas.
    /// </summary>
    List<WarningDto> GetTopPublishedWarnings(int count);
    #endregion

    // Métodos de processamento de alertas
    List<track.application.Models.EmployeeAlertProcessingModel> GetDueEmployeeAlerts(DateTime processDate, IReadOnlyList<Guid> supportedAlertTypes);
    /// <summary>
    /// The flags decide which duplicate checks run before queuing; the int is returned to the
    /// caller.
    /// </summary>
    int QueueAlertEmail(Guid idEmployeesAlerts, string emailsToSend, string subjectToSend, string bodyToSend, string attachPath, bool checkOnlyEmail, bool checkEmailSendOnDate, bool mergeEmailsIntoOne);
    int QueueAlertSms(Guid idEmployeesAlerts, string numberToSend, string messageToSend, bool checkSmsSendOnDate);
    /// <summary>
    /// Null when no email has been recorded for this alert.
    /// </summary>
    DateTime? GetLastAlertEmailDate(Guid idEmployeesAlerts);
    int GetTotalSmsSent();
}
