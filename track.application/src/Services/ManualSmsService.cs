/*
 * Records manual text messages and reads their history: Send looks up each recipient employee
 * through the CRUD service, picks a phone number and stores one ManualSmsDto row per recipient,
 * while GetHistoryByRecipients passes its arguments straight to the repository.
 */
using System;
using System.Collections.Generic;
using track.application.Dtos.Pages;
using track.application.Interfaces;
using track.domain.Entities;

namespace track.application.Services
{
    public sealed class ManualSmsService : IManualSmsService
    {
        private readonly ICrudService _crudService;
        private readonly IManualSmsRepository _manualSmsRepository;

        public ManualSmsService(ICrudService crudService, IManualSmsRepository manualSmsRepository)
        {
            _crudService = crudService;
            _manualSmsRepository = manualSmsRepository;
        }

        public bool Send(Guid idEmployeesWhoSent, IReadOnlyList<Guid> recipientEmployeeIds, string message)
        {
            // A null or empty recipient list or a blank message stores nothing and reports
            // failure.
            if (recipientEmployeeIds == null || recipientEmployeeIds.Count == 0 || string.IsNullOrWhiteSpace(message))
            {
                return false;
            }

            bool success = true;
            foreach (Guid idEmp in recipientEmployeeIds)
            {
                // Empty ids are skipped and do not change the result.
                if (idEmp == Guid.Empty)
                {
                    continue;
                }

                EmployeeDto emp = _crudService.Get<EmployeeDto>(idEmp);
                // An unknown employee, or one with no usable number, marks the call as failed, but
                // the loop carries on so the other recipients are still stored.
                if (emp == null)
                {
                    success = false;
                    continue;
                }

                // The personal mobile wins; the company mobile is used only when the personal one
                // is null or whitespace.
                string number = string.IsNullOrWhiteSpace(emp.PersonalMobilePhone)
                    ? emp.CompanyMobilePhone
                    : emp.PersonalMobilePhone;

                if (string.IsNullOrWhiteSpace(number))
                {
                    success = false;
                    continue;
                }

                ManualSmsDto row = new ManualSmsDto
                {
                    IdManualSMS = Guid.NewGuid(),
                    IdEmployeesWhoSent = idEmployeesWhoSent,
                    IdEmployeesWhoReceived = idEmp,
                    Number = number,
                    Message = message,
                    DateSend = DateTime.Now
                };

                if (!_crudService.Add(row))
                {
                    success = false;
                }
            }

            // True only when every non-empty recipient was found, had a number and was added.
            return success;
        }

        public IReadOnlyList<ManualSmsHistoryRowDto> GetHistoryByRecipients(IReadOnlyList<Guid> recipientEmployeeIds, DateTime startDate, DateTime endDate)
        {
            return _manualSmsRepository.GetHistoryByRecipients(recipientEmployeeIds, startDate, endDate);
        }
    }
}
