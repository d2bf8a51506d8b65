using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using track.infrastructure.integration;
using Xunit;

namespace Infrastructure.Tests
{
    /// <summary>
    /// Staff imports and movement exports of 006's clients against the HR stand-ins
    /// (HR_STANDIN_URL).
    /// </summary>
    public class HrExchangeTests
    {
        [Fact]
        public async Task Talentia_staff_import_and_movement_export()
        {
            // One person is seeded, with a nested relationship row whose inactivation date is
            // DateTime.MinValue.
            StandIns.Give("talentia", "_staff", new[]
            {
                new
                {
                    PERSON_ID = 11,
                    NomeDeColaborador = "Ana Silva",
                    Genero = "F",
                    DataDeNascimento = new DateTime(1990, 5, 1),
                    NumeroDeFuncionario = "7",
                    _COMPANYRELATIONSHIP = new[] { new { PERSON_ID = 11, DataDeAdimissao = new DateTime(2020, 1, 2), DataDeInativacao = DateTime.MinValue } }
                }
            });
            var api = new TalentiaApi(null, StandIns.HrUrl("talentia"), "user", "secret");

            // GetEmployees returns the raw JSON text, which the test deserializes into
            // TalentiaApi.Root to take the single person under data.PERSON.
            var person = JsonConvert.DeserializeObject<TalentiaApi.Root>(await api.GetEmployees()).data.PERSON.Single();
            Assert.Equal("Ana Silva", person.NomeDeColaborador);
            Assert.Equal("7", person.NumeroDeFuncionario);
            Assert.Equal(new DateTime(2020, 1, 2), person._COMPANYRELATIONSHIP.Single().DataDeAdimissao);

            string start = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            Assert.True(await api.AddMovements(new TalentiaApi.Movements { UserIdentifier = "7", Startdate = start, Enddate = start }));
            Assert.Contains(StandIns.Received("talentia"), m => (string)m["UserIdentifier"] == "7" && (string)m["Startdate"] == start);
            // Employee number 99 is not in the seeded staff, so AddMovements returns false.
            Assert.False(await api.AddMovements(new TalentiaApi.Movements { UserIdentifier = "99", Startdate = start, Enddate = start }));

            // With an empty password, GetEmployees returns an empty string instead of throwing.
            Assert.Equal("", await new TalentiaApi(null, StandIns.HrUrl("talentia"), "user", "").GetEmployees());
        }

        [Fact]
        public async Task Uman_staff_import_and_movement_export()
        {
            // Three rows: an employee of company 0007 with an empty resignation date, an employee
            // of 0007 with a resignation date, and one of another company.
            StandIns.Give("uman", "_staff", new object[]
            {
                new { companyToken = "0007", employeeId = "5009", name = "Ana Silva", admissionDate = "2020-01-02", resignationDate = "", departmentDescription = "Produção" },
                new { companyToken = "0007", employeeId = "5010", name = "Rui Sousa", admissionDate = "2019-01-01", resignationDate = "2001-01-01" },
                new { companyToken = "0008", employeeId = "6000", name = "Other Company" }
            });
            var ws = new uManWS(StandIns.HrUrl("uman"), "user", "secret");

            Assert.True(await ws.TestConnection());
            // Single shows that only the first seeded row is returned: the resigned employee and
            // the other company's employee are both left out.
            var employee = (await ws.GetEmployees("0007", 30)).Single();
            Assert.Equal("5009", employee.employeeId);
            Assert.Equal("Ana Silva", employee.name);
            Assert.Equal(new DateTime(2020, 1, 2), employee.admissionDate);
            // The empty resignationDate string maps to DateTime.MinValue.
            Assert.Equal(DateTime.MinValue, employee.resignationDate);
            Assert.Equal("Produção", employee.departmentDescription);

            var punch = DateTime.Now.Date.AddHours(8).AddMinutes(5);
            Assert.True(await ws.SendMovementsAsync(new List<uManWS.MovementUMan>
            {
                new uManWS.MovementUMan { TerminalId = "33", Timestamp = punch, EmployeeCompany = "0007", EmployeeId = "5009" }
            }));
            Assert.Contains(StandIns.Received("uman"), m => (string)m["stream"] == "003330" + punch.ToString("yyyyMMddHHmmss") + "00075009" && (string)m["companyToken"] == "0007");
            // Employee 7777 is not in the seeded staff, so the send returns false.
            Assert.False(await ws.SendMovementsAsync(new List<uManWS.MovementUMan>
            {
                new uManWS.MovementUMan { TerminalId = "33", Timestamp = punch, EmployeeCompany = "0007", EmployeeId = "7777" }
            }));
        }

        [Fact]
        public async Task Uman_movement_of_a_one_digit_company_carries_the_company_zero_padded_on_the_left()
        {
            // The staff row gives the company as 0007, while the movement below gives it as 7.
            StandIns.Give("uman", "_staff", new object[]
            {
                new { companyToken = "0007", employeeId = "5011", name = "Eva Costa", admissionDate = "2020-01-02" }
            });
            var ws = new uManWS(StandIns.HrUrl("uman"), "user", "secret");

            var punch = DateTime.Now.Date.AddHours(9).AddMinutes(10);
            Assert.True(await ws.SendMovementsAsync(new List<uManWS.MovementUMan>
            {
                new uManWS.MovementUMan { TerminalId = "33", Timestamp = punch, EmployeeCompany = "7", EmployeeId = "5011" }
            }));
            Assert.Equal("003330" + punch.ToString("yyyyMMddHHmmss") + "00075011", (string)StandIns.Received("uman").Last()["stream"]);
        }

        [Fact]
        public async Task Unikpeople_staff_import_and_attendance_export()
        {
            // Two E1 rows share employee 7, the second with a leading space, an empty name and
            // ativo true. The client must merge them into one entry, and the E2 row must not
            // appear.
            StandIns.Give("unikpeople", "_staff", new object[]
            {
                new { codigo_entidade = "E1", num_funcionario = "7", nome = "Ana Silva", email = "", ativo = false },
                new { codigo_entidade = "E1", num_funcionario = " 7", nome = "", email = "ana@example.com", ativo = true },
                new { codigo_entidade = "E1", num_funcionario = "8", nome = "Rui Sousa", email = "rui@example.com", ativo = true },
                new { codigo_entidade = "E2", num_funcionario = "9", nome = "Other Entity", email = "", ativo = true }
            });
            // The client takes an authorization value beginning with Basic, a user and a password.
            var api = new UnikpeopleApi(null, StandIns.HrUrl("unikpeople"), "Basic Y2xpZW50OnNlY3JldA==", "user", "secret");

            var employees = await api.GetEmployeesAsync("E1");
            // Numbers are trimmed before comparing, so either spelling of 7 matches.
            Assert.Equal(new[] { "7", "8" }, employees.Select(e => e.num_funcionario.Trim()));
            // The merged employee takes its name from the first row, and its email and ativo true
            // from the second.
            Assert.Equal("Ana Silva", employees[0].nome);
            Assert.Equal("ana@example.com", employees[0].email);
            Assert.True(employees[0].ativo);

            string day = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            var posted = await api.PostAssiduityAsync(new List<UnikpeopleApi.UnikpeopleAssiduityRecord>
            {
                new UnikpeopleApi.UnikpeopleAssiduityRecord { codigo_entidade = "E1", num_funcionario = "8", data_inicio = day, data_fim = day, codigo = "FJ", quantidade = 8 }
            });
            Assert.True(posted.Success);
            Assert.Contains(StandIns.Received("unikpeople"), r => (string)r["tipo_registo"] == "assiduidade" && (string)r["num_funcionario"] == "8" && (string)r["data_inicio"] == day);
            var refused = await api.PostExtraHoursAsync(new List<UnikpeopleApi.UnikpeopleExtraHourRecord>
            {
                new UnikpeopleApi.UnikpeopleExtraHourRecord { codigo_entidade = "E1", num_funcionario = "99", data_inicio = day, tipo = "HE", quantidade = 1 }
            });
            // Extra hours for number 99, which is not in the seeded staff, come back with Success
            // false.
            Assert.False(refused.Success);

            // Here the authorization value lacks the Basic prefix and the password is empty.
            var unauthorised = new UnikpeopleApi(null, StandIns.HrUrl("unikpeople"), "Y2xpZW50OnNlY3JldA==", "user", "");
            // The import then returns an empty list, and a post reports failed authentication even
            // when the list is empty.
            Assert.Empty(await unauthorised.GetEmployeesAsync("E1"));
            Assert.Equal((false, "Authentication failed"), await unauthorised.PostAssiduityAsync(new List<UnikpeopleApi.UnikpeopleAssiduityRecord>()));
        }
    }
}
