/*
 * Seeds the per-module demo rows that build on the catalog: expenses, warnings, news and material
 * requests, canteen, training courses and targets, performance surveys, recruitment, visitors,
 * parking and rooms, tasks and people counts. SeedModules calls the sections one after another,
 * and no section reads what another has written; each one only recomputes catalog ids of
 * employees, devices, departments, cost centers and material options. Reference rows go through
 * InsertIfMissing and keep the dates of the run that first wrote them. Expenses, canteen
 * movements, park tickets and people counts use Insert and get fresh dates on every run, after
 * SeedWindow has cleared their slots.
 */
using System;
using track.application.Interfaces;
using track.domain;
using track.domain.Entities;
using track.domain.Enums;

namespace track.application.Demo
{
    // Module level demo data: expenses, messages, canteen, training, surveys,
    // recruitment, visitors/sport, parking/spaces and tasks. Masterdata seeded
    // here is only inserted when missing; the per-day rows are cleared by the
    // rolling window and written again.
    public sealed partial class PortalDemoSeeder
    {
        /// <summary>
        /// Ensure calls this after SeedWindow, so the slots cleared there are empty again when the
        /// plain inserts below run.
        /// </summary>
        private void SeedModules()
        {
            SeedExpenses();
            SeedMessages();
            SeedCanteen();
            SeedTraining();
            SeedSurveys();
            SeedRecruitment();
            SeedVisitorsAndSport();
            SeedParksAndSpaces();
            SeedTasksAndCounts();
        }

        /// <summary>
        /// Writes three expense types and one expense in each of three states: pending, approved
        /// and paid.
        /// </summary>
        private void SeedExpenses()
        {
            for (int i = 1; i <= 3; i++)
            {
                // Expense types 1 to 3 are matched one to one with expenses 1 to 3 below.
                Guid typeId = PortalDemoIds.Id(PortalDemoIds.ExpenseType, i);
                InsertIfMissing(typeId, new ExpenseTypeDto
                {
                    Id = PortalDemoIds.Id(PortalDemoIds.ExpenseType, i),
                    Name = i == 1 ? "Deslocação" : (i == 2 ? "Refeição" : "Estadia")
                });
            }

            // Expenses, canteen movements, park tickets and people counts use plain Insert,
            // because the rolling window deletes their slots before this runs on every seed.
            DateTime today = DateTime.Today;
            // If the window delete for this slot failed, this insert meets the existing key, and
            // Insert counts that as one failure instead of stopping the seed.
            Insert(new ExpenseDto
            {
                Id = PortalDemoIds.Id(PortalDemoIds.Expense, 1),
                IdEmployees = PortalDemoIds.Id(PortalDemoIds.Employee, 4),
                IdExpenseTypes = PortalDemoIds.Id(PortalDemoIds.ExpenseType, 1),
                Description = "Deslocação a cliente",
                RequestedValue = 42.50m,
                ApprovedValue = 0m,
                Status = (byte)ExpenseStatus.Pending,
                Paid = false,
                RequestDate = today.AddDays(-3)
            });
            // Employee 5, approved for the full amount of 18 but not yet paid, requested eight
            // days ago.
            Insert(new ExpenseDto
            {
                Id = PortalDemoIds.Id(PortalDemoIds.Expense, 2),
                IdEmployees = PortalDemoIds.Id(PortalDemoIds.Employee, 5),
                IdExpenseTypes = PortalDemoIds.Id(PortalDemoIds.ExpenseType, 2),
                Description = "Almoço de serviço",
                RequestedValue = 18m,
                ApprovedValue = 18m,
                Status = (byte)ExpenseStatus.Approved,
                Paid = false,
                RequestDate = today.AddDays(-8)
            });
            // Employee 6, paid, requested fifteen days ago with the expected payment date five
            // days ago.
            Insert(new ExpenseDto
            {
                Id = PortalDemoIds.Id(PortalDemoIds.Expense, 3),
                IdEmployees = PortalDemoIds.Id(PortalDemoIds.Employee, 6),
                IdExpenseTypes = PortalDemoIds.Id(PortalDemoIds.ExpenseType, 3),
                Description = "Hotel",
                RequestedValue = 90m,
                ApprovedValue = 90m,
                Status = (byte)ExpenseStatus.Paid,
                Paid = true,
                RequestDate = today.AddDays(-15),
                ExpectedPaymentDate = today.AddDays(-5)
            });
        }

        /// <summary>
        /// For i from 1 to 3, writes one warning, one news item and one material request.
        /// </summary>
        private void SeedMessages()
        {
            DateTime today = DateTime.Today;

            for (int i = 1; i <= 3; i++)
            {
                // Warning i goes to employee i and is published 3, 6 or 9 days before the run that
                // first inserts it.
                InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Warning, i), new WarningDto
                {
                    IdWarnings = PortalDemoIds.Id(PortalDemoIds.Warning, i),
                    IdEmployees = PortalDemoIds.Id(PortalDemoIds.Employee, i),
                    Title = "Aviso " + i,
                    Description = "Texto de aviso demo " + i,
                    PublishDate = today.AddDays(-i * 3),
                    EntryDate = today.AddDays(-i * 3)
                });

                // News items start 9, 8 and 7 days back and all end 20 days ahead, measured from
                // the day of the first insert.
                InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.News, i), new NewDto
                {
                    IdNews = PortalDemoIds.Id(PortalDemoIds.News, i),
                    Name = i == 1 ? "Reunião geral" : (i == 2 ? "Novo horário da cantina" : "Simulacro"),
                    Description = "Notícia demo " + i,
                    Start = today.AddDays(-10 + i),
                    Stop = today.AddDays(20)
                });

                // Requests go to employees 3 to 5 (i + 2) and use material option i. Request 3 has
                // status 1 and the other two status 0.
                InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.MaterialRequest, i), new MaterialRequestDto
                {
                    IdMaterialRequest = PortalDemoIds.Id(PortalDemoIds.MaterialRequest, i),
                    IdEmployees = PortalDemoIds.Id(PortalDemoIds.Employee, i + 2),
                    Description = "Pedido de material " + i,
                    Status = i == 3 ? (byte)1 : (byte)0,
                    IdMaterialRequestOptions = PortalDemoIds.Id(PortalDemoIds.MaterialOption, i),
                    Size = "M",
                    Quantity = "1"
                });
            }
        }

        /// <summary>
        /// Writes two plate types, a plate for each type, a lunch menu from 12:00 to 14:30 and
        /// eight canteen movements.
        /// </summary>
        private void SeedCanteen()
        {
            // Canteen ids 1 and 2 are plate types, 3 and 4 are plates pointing at types 1 and 2,
            // and 5 is the menu.
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Canteen, 1), new CanteenPlateTypeDto { Id = PortalDemoIds.Id(PortalDemoIds.Canteen, 1), Name = "Sopa" });
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Canteen, 2), new CanteenPlateTypeDto { Id = PortalDemoIds.Id(PortalDemoIds.Canteen, 2), Name = "Prato" });
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Canteen, 3), new CanteenPlateDto { Id = PortalDemoIds.Id(PortalDemoIds.Canteen, 3), IdCanteenPlatesType = PortalDemoIds.Id(PortalDemoIds.Canteen, 1), Name = "Caldo verde" });
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Canteen, 4), new CanteenPlateDto { Id = PortalDemoIds.Id(PortalDemoIds.Canteen, 4), IdCanteenPlatesType = PortalDemoIds.Id(PortalDemoIds.Canteen, 2), Name = "Frango assado" });
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Canteen, 5), new CanteenMenuDto { Id = PortalDemoIds.Id(PortalDemoIds.Canteen, 5), Name = "Almoço", StartTime = Clock(12, 0), EndTime = Clock(14, 30) });

            DateTime today = DateTime.Today;
            // Employee i gets one check-in i days back, so the eight movements cover the eight
            // days before today.
            for (int i = 1; i <= 8; i++)
            {
                // Ids 21-28 stay clear of the plate and menu ids 1-5 in the same slot. Deleting
                // slot 42 in the window also removes those masterdata rows each run, and they are
                // then reinserted here.
                Insert(new CanteenMovementDto
                {
                    IdCanteenMovements = PortalDemoIds.Id(PortalDemoIds.Canteen, 20 + i),
                    IdEmployees = PortalDemoIds.Id(PortalDemoIds.Employee, i),
                    Date = today.AddDays(-i),
                    TypeMovement = "CheckIn"
                });
            }
        }

        /// <summary>
        /// Writes four training courses and yearly training targets for employees 1 to 12.
        /// </summary>
        private void SeedTraining()
        {
            string[] names = { "Segurança no trabalho", "Primeiros socorros", "RGPD", "Condução de empilhador" };

            for (int i = 1; i <= 4; i++)
            {
                // Course 3 is a web event and the others are held in person. Courses 1 and 2 are
                // mandatory, and each one lasts 120 minutes by default.
                InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Training, i), new TrainingCourseDto
                {
                    IdTrainingCourse = PortalDemoIds.Id(PortalDemoIds.Training, i),
                    Name = names[i - 1],
                    Description = "Curso demo",
                    DeliveryType = i == 3 ? track.domain.Enums.TrainingDeliveryType.WebEvent : track.domain.Enums.TrainingDeliveryType.InPerson,
                    Area = "Operações",
                    IsMandatory = i <= 2,
                    DefaultMinutes = 120,
                    ReferencePeriod = "1",
                    Initiative = "1",
                    Schedule = "1"
                });
            }

            // The year is taken from the run that first inserts each target.
            int year = DateTime.Today.Year;
            for (int i = 1; i <= 12; i++)
            {
                // Target ids take numbers 21 to 32 in the Training slot, clear of the course
                // numbers 1 to 4. RequiredMinutes is 40 * 60 = 2400, that is 40 hours.
                InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Training, 20 + i), new EmployeeTrainingTargetDto
                {
                    IdEmployeeTrainingTarget = PortalDemoIds.Id(PortalDemoIds.Training, 20 + i),
                    IdEmployee = PortalDemoIds.Id(PortalDemoIds.Employee, i),
                    Year = year,
                    RequiredMinutes = 40 * 60
                });
            }
        }

        /// <summary>
        /// Writes one open performance survey and four questions.
        /// </summary>
        private void SeedSurveys()
        {
            DateTime today = DateTime.Today;

            // The survey opened 20 days before its first insert and closes 10 days after it, with
            // the due date the same as the end date.
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Survey, 1), new PerformanceSurveyDto
            {
                IdPerformanceSurvey = PortalDemoIds.Id(PortalDemoIds.Survey, 1),
                Name = "Avaliação anual",
                Description = "Inquérito demo",
                IsActive = true,
                StartDate = today.AddDays(-20),
                EndDate = today.AddDays(10),
                DueDate = today.AddDays(10),
                Status = 1
            });

            for (int i = 1; i <= 4; i++)
            {
                // The questions take numbers 11 to 14 in the Survey slot, so they stay clear of
                // survey 1.
                InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Survey, 10 + i), new PerformanceSurveyQuestionDto
                {
                    IdPerformanceSurveyQuestion = PortalDemoIds.Id(PortalDemoIds.Survey, 10 + i),
                    Code = "Q" + i,
                    QuestionText = "Pergunta demo " + i,
                    Description = "Escala de 1 a 5",
                    QuestionType = 1,
                    IsActive = true
                });
            }
        }

        /// <summary>
        /// Writes four pipeline stages, three vacancies and eight candidates spread over them.
        /// </summary>
        private void SeedRecruitment()
        {
            string[] stages = { "Triagem", "Entrevista", "Oferta", "Contratado" };
            for (int i = 1; i <= 4; i++)
            {
                // Stages are ordered 1 to 4 by SortOrder, and stage 1 is the default.
                InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Vacancy, i), new RecruitmentPipelineStageDto
                {
                    IdRecruitmentPipelineStage = PortalDemoIds.Id(PortalDemoIds.Vacancy, i),
                    Name = stages[i - 1],
                    SortOrder = i,
                    IsDefault = i == 1
                });
            }

            // Vacancies take numbers 11 to 13 in the Vacancy slot, which also holds stages 1 to 4.
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Vacancy, 11), new RecruitmentVacancyDto
            {
                IdRecruitmentVacancy = PortalDemoIds.Id(PortalDemoIds.Vacancy, 11),
                JobTitle = "Técnico de produção",
                IdDepartment = PortalDemoIds.Id(PortalDemoIds.Department, 2),
                Status = track.domain.Enums.RecruitmentVacancyStatus.Open,
                Language = "pt-PT",
                SalaryRange = "1200-1500",
                Tone = string.Empty,
                CompanyContext = string.Empty,
                CompanyDescription = "Vaga demo aberta"
            });
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Vacancy, 12), new RecruitmentVacancyDto
            {
                IdRecruitmentVacancy = PortalDemoIds.Id(PortalDemoIds.Vacancy, 12),
                JobTitle = "Operador logístico",
                IdDepartment = PortalDemoIds.Id(PortalDemoIds.Department, 3),
                Status = track.domain.Enums.RecruitmentVacancyStatus.Open,
                Language = "pt-PT",
                SalaryRange = "1000-1200",
                Tone = string.Empty,
                CompanyContext = string.Empty,
                CompanyDescription = "Vaga demo em entrevistas"
            });
            // Vacancy 13 is the only closed one, and it has an empty salary range.
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Vacancy, 13), new RecruitmentVacancyDto
            {
                IdRecruitmentVacancy = PortalDemoIds.Id(PortalDemoIds.Vacancy, 13),
                JobTitle = "Assistente administrativo",
                IdDepartment = PortalDemoIds.Id(PortalDemoIds.Department, 1),
                Status = track.domain.Enums.RecruitmentVacancyStatus.Closed,
                Language = "pt-PT",
                SalaryRange = string.Empty,
                Tone = string.Empty,
                CompanyContext = string.Empty,
                CompanyDescription = "Vaga demo fechada"
            });

            for (int i = 1; i <= 8; i++)
            {
                // Candidates 1-3 go to vacancy 11, 4-6 to 12 and 7-8 to 13. Stages cycle from 1 to
                // 4.
                int vacancy = i <= 3 ? 11 : (i <= 6 ? 12 : 13);
                // The stage number is (i - 1) % 4 + 1, so candidate 5 is back in stage 1 and
                // candidate 8 is in stage 4. The phone is 93000000 followed by i.
                InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Candidate, i), new RecruitmentCandidateDto
                {
                    IdRecruitmentCandidate = PortalDemoIds.Id(PortalDemoIds.Candidate, i),
                    IdRecruitmentVacancy = PortalDemoIds.Id(PortalDemoIds.Vacancy, vacancy),
                    IdRecruitmentPipelineStage = PortalDemoIds.Id(PortalDemoIds.Vacancy, (i - 1) % 4 + 1),
                    CandidateName = "Candidato " + i,
                    Email = "candidato" + i + "@example.com",
                    Phone = "93000000" + i,
                    Source = "Portal",
                    Notes = "Candidatura demo"
                });
            }
        }

        /// <summary>
        /// Writes ten visitors and sport passes for the first eight, using the application's
        /// default document type, card profile and user.
        /// </summary>
        private void SeedVisitorsAndSport()
        {
            Guid docTypeId = AppIdentifiers.idDocuments;
            Guid cardProfileId = AppIdentifiers.idCardProfile;
            Guid userId = AppIdentifiers.idUsers;

            for (int i = 1; i <= 10; i++)
            {
                // Visitor numbers run from 5001 to 5010. Visitors 1 to 6 belong to one company and
                // 7 to 10 to another, and only visitors 1 to 8 are allowed access.
                InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Visitor, i), new VisitorDto
                {
                    IdVisitors = PortalDemoIds.Id(PortalDemoIds.Visitor, i),
                    Number = 5000 + i,
                    Name = "Visitante " + i,
                    CompanyDecrypt = i <= 6 ? "Cliente Norte" : "Cliente Sul",
                    AllowAcess = i <= 8,
                    Active = true,
                    IdCardProfile = cardProfileId,
                    IdDocuments = docTypeId,
                    IdUsers = userId
                });
            }

            DateTime today = DateTime.Today;
            for (int i = 1; i <= 8; i++)
            {
                // Sport passes take numbers 21 to 28 in the Visitor slot and point at visitors 1
                // to 8. Each is valid from one month before to two months after its first insert.
                InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Visitor, 20 + i), new VisitorSportDto
                {
                    IdVisitorsSport = PortalDemoIds.Id(PortalDemoIds.Visitor, 20 + i),
                    IdVisitors = PortalDemoIds.Id(PortalDemoIds.Visitor, i),
                    DaillyEntries = 1,
                    WeekEntries = 3,
                    StartDate = today.AddMonths(-1),
                    EndDate = today.AddMonths(2)
                });
            }
        }

        /// <summary>
        /// Writes one parking lot, four tickets on the park terminal, two spaces and three rooms.
        /// </summary>
        private void SeedParksAndSpaces()
        {
            DateTime today = DateTime.Today;

            // The lot is stored in ParkingLots, a different table from the ParkTickets rows the
            // window clears by this same slot prefix.
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Park, 1), new ParkingLotDto
            {
                IdParkingLots = PortalDemoIds.Id(PortalDemoIds.Park, 1),
                Name = "Parque sede",
                Description = "Parque demo",
                MaxCapacity = 80,
                ActualOcupation = 12,
                Active = true
            });

            // Tickets take numbers 11 to 14, and ticket i is issued at 08:00 on the day i days
            // before today.
            for (int i = 1; i <= 4; i++)
            {
                // Ticket 1 is still open, with no exit and no payment; the others are paid at
                // 17:00 on their own day.
                Insert(new ParkTicketDto
                {
                    IdParkTickets = PortalDemoIds.Id(PortalDemoIds.Park, 10 + i),
                    IdDevices = PortalDemoIds.Id(PortalDemoIds.Device, 4),
                    IssuedAt = today.AddDays(-i).AddHours(8),
                    AlreadyEnter = 1,
                    AlreadyExit = i == 1 ? (byte)0 : (byte)1,
                    PaidAt = i == 1 ? (DateTime?)null : (DateTime?)today.AddDays(-i).AddHours(17),
                    AmountPaid = i == 1 ? (decimal?)null : 2.50m
                });
            }

            // Space 1 allows bookings of 30 to 180 minutes and space 2 of 30 to 120 minutes.
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Space, 1), new SpaceDto
            { IdSpaces = PortalDemoIds.Id(PortalDemoIds.Space, 1), Name = "Edifício A", Code = "A", Active = true, StartDate = today.AddMonths(-1), EndDate = today.AddYears(1), MinDuration = 30, MaxDuration = 180 });
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Space, 2), new SpaceDto
            { IdSpaces = PortalDemoIds.Id(PortalDemoIds.Space, 2), Name = "Edifício B", Code = "B", Active = true, StartDate = today.AddMonths(-1), EndDate = today.AddYears(1), MinDuration = 30, MaxDuration = 120 });

            for (int i = 1; i <= 3; i++)
            {
                // Rooms take numbers 11 to 13. Rooms 1 and 2 are in space 1 and room 3 is in space
                // 2.
                InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Space, 10 + i), new RoomDto
                {
                    IdRooms = PortalDemoIds.Id(PortalDemoIds.Space, 10 + i),
                    IdSpaces = i == 3 ? PortalDemoIds.Id(PortalDemoIds.Space, 2) : PortalDemoIds.Id(PortalDemoIds.Space, 1),
                    Name = "Sala " + i,
                    Code = "S" + i,
                    Active = true,
                    StartDate = today.AddMonths(-1),
                    EndDate = today.AddYears(1),
                    MinDuration = 30,
                    MaxDuration = 120
                });
            }
        }

        /// <summary>
        /// Writes four tasks and six people counts.
        /// </summary>
        private void SeedTasksAndCounts()
        {
            DateTime today = DateTime.Today;

            for (int i = 1; i <= 4; i++)
            {
                // Task i is assigned to employee i and cost center 1 and takes between one and
                // four employees.
                InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Task, i), new TaskManagementDto
                {
                    IdTaskManagement = PortalDemoIds.Id(PortalDemoIds.Task, i),
                    IdTaskManagementProfile = AppIdentifiers.idTaskManagementProfileTask,
                    IdEmployees = PortalDemoIds.Id(PortalDemoIds.Employee, i),
                    IdCostCenter = PortalDemoIds.Id(PortalDemoIds.CostCenter, 1),
                    Code = "TAR" + i,
                    Name = "Tarefa demo " + i,
                    Active = 1,
                    Observations = "Tarefa de demonstração",
                    MinNumberEmployees = 1,
                    MaxNumberEmployees = 4
                });
            }

            for (int i = 1; i <= 6; i++)
            {
                // One count at 09:00 on each of the six days before today, on device 3. The count
                // two days back is higher than the rest, with 45 in and 10 out against 8 in and 6
                // out.
                Insert(new CountPeopleDto
                {
                    IdCountPeople = PortalDemoIds.Id(PortalDemoIds.CountPeople, i),
                    IdDevices = PortalDemoIds.Id(PortalDemoIds.Device, 3),
                    RegisterDate = today.AddDays(-i).AddHours(9),
                    EntryValue = i == 2 ? 45 : 8,
                    ExitValue = i == 2 ? 10 : 6,
                    TypeRegister = CountPeopleType.People
                });
            }
        }
    }
}
