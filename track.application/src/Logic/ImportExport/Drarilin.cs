/*
 * Turns stored movements into fixed-width clock records and writes them to a text file.
 * GetMovements loads movements through the repository filter and looks up one RFID card per
 * distinct employee. It then maps each movement to device, card, entry/exit code, date and time
 * strings. GenerateFileDrarilin writes one concatenated line per view model, so a caller can
 * filter or adjust the list between the two calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;
using track.application.Models;
using track.application.ViewModels;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;

namespace track.application.Logic.ImportExport
{
    public class Drarilin
    {
        private readonly ILogicContext _logic;

        public Drarilin(ILogicContext logic)
        {
            _logic = logic;
        }

        public List<DrarilinMovementViewModel> GetMovements(MovementAggregateFilter filter, bool convertCard = false)
        {
            var movements = _logic.MovementRepository.GetAggregateList(filter);
            var result = new List<DrarilinMovementViewModel>();

            // Cards are fetched once per distinct employee, not once per movement, and only the
            // first card is kept. Employees without cards get no map entry and end up with a
            // zero-filled card field.
            var uniqueEmployeeIds = movements.Select(m => m.Movement.IdEmployee).Distinct().ToList();
            var employeeCardsMap = new Dictionary<Guid, RfidCardDto>();

            foreach (var empId in uniqueEmployeeIds)
            {
                var cards = _logic.BiometricRepository.GetRfidCardDtoByEmployee(empId);
                if (cards != null && cards.Count > 0)
                {
                    employeeCardsMap[empId] = cards.FirstOrDefault();
                }
            }

            foreach (var m in movements)
            {
                var rm = new DrarilinMovementViewModel();
                // Movement types outside both lists keep "45", so only the three exit types
                // produce "53".
                string entryExitStr = "45";

                if (m.Movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryExtraHours ||
                    m.Movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryWork ||
                    m.Movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                {
                    entryExitStr = "45";
                }
                else if (m.Movement.MovimentType == AppIdentifiers.idMovimentsTypeExitExtraHours ||
                         m.Movement.MovimentType == AppIdentifiers.idMovimentsTypeExitWork ||
                         m.Movement.MovimentType == AppIdentifiers.idMovimentsTypeExitForBreak)
                {
                    entryExitStr = "53";
                }
                rm.EntryExit = entryExitStr;

                // The device number is padded on the right with zeros to 12 characters, e.g.
                // device 7 gives "700000000000". A missing device gives twelve zeros, and longer
                // numbers are not cut.
                string deviceNum = m.Device?.Number.ToString() ?? "";
                while (deviceNum.Length < 12) deviceNum += "0";
                rm.Device = deviceNum;

                string cardNum = "";
                if (employeeCardsMap.TryGetValue(m.Movement.IdEmployee, out var myCard) && myCard != null)
                {
                    cardNum = myCard.Number;
                }

                // With convertCard, the card's hex bytes are reversed. For example, 258 is hex
                // "102", split into "01" and "02", reversed to "0201", and parsed back to 513. If
                // either parse fails, the original decimal number stays, because cardNum is
                // assigned only at the end.
                if (!string.IsNullOrEmpty(cardNum) && convertCard)
                {
                    try
                    {
                        long decCardNumber = long.Parse(cardNum);
                        string cardHex = decCardNumber.ToString("x");
                        string hexCardNumber = "";

                        while (cardHex.Length > 0)
                        {
                            // An odd digit count gets a leading zero so that the last pair is
                            // complete.
                            if (cardHex.Length == 1)
                            {
                                cardHex = "0" + cardHex;
                            }
                            hexCardNumber += cardHex.Substring(cardHex.Length - 2, 2);
                            cardHex = cardHex.Substring(0, cardHex.Length - 2);
                        }

                        cardNum = long.Parse(hexCardNumber, System.Globalization.NumberStyles.HexNumber).ToString();
                    }
                    catch { }
                }

                while (cardNum.Length < 12) cardNum = "0" + cardNum;
                // The card was left-padded with zeros to 12 characters just above, and longer
                // numbers stay as they are.
                rm.Card = cardNum;

                rm.Date = m.Movement.Date.ToString("yyMMdd");
                rm.Time = m.Movement.Date.ToString("HHmmss");

                result.Add(rm);
            }

            return result;
        }

        /// <summary>
        /// Each line is Device, Card, EntryExit, Date and Time with no separators, which is 38
        /// characters when device and card stay at 12. File.CreateText replaces any existing file.
        /// Errors are logged and not rethrown, so the method returns normally either way.
        /// </summary>
        public void GenerateFileDrarilin(string fileName, List<DrarilinMovementViewModel> source)
        {
            try
            {
                using (var sw = File.CreateText(fileName))
                {
                    foreach (var rm in source)
                    {
                        var strBuilder = new StringBuilder();
                        strBuilder.Append(rm.Device);
                        strBuilder.Append(rm.Card);
                        strBuilder.Append(rm.EntryExit);
                        strBuilder.Append(rm.Date);
                        strBuilder.Append(rm.Time);

                        sw.WriteLine(strBuilder.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                AppLog.Log.Error("GenerateFileDrarilin", e);
            }
        }
    }
}
