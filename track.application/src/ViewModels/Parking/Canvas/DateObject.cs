/*
 * A canvas date element with text-style defaults, plus TypeOfData, which picks the long or short
 * date form. GetDatePreview renders today's date in the chosen form for display in the editor.
 * Clone copies the own properties and then the base ones through CopyBaseTo.
 */
using System;

namespace track.application.ViewModels.Parking.Canvas
{
    public class DateObject : CanvasObject
    {
        public override string ObjectType => "Data";

        public override string DisplayName => "Data";

        public string BackColor { get; set; } = "rgba(255,255,255,0.00)";
        public string ForeColor { get; set; } = "#000000";
        public string Font { get; set; } = "Arial";
        public double FontSize { get; set; } = 26;
        public string FontWeight { get; set; } = "Bold";
        public string FontStyle { get; set; } = "Normal";
        public string TextAlign { get; set; } = "Left";
        public string VerticalTextAlign { get; set; } = "Top";
        /// <summary>
        /// In GetDatePreview, a value of 1 selects the long Portuguese form; any other value,
        /// including the default 0, selects the short numeric form.
        /// </summary>
        public int TypeOfData { get; set; }

        public override CanvasObject Clone()
        {
            var clone = new DateObject
            {
                BackColor = this.BackColor,
                ForeColor = this.ForeColor,
                Font = this.Font,
                FontSize = this.FontSize,
                FontWeight = this.FontWeight,
                FontStyle = this.FontStyle,
                TextAlign = this.TextAlign,
                VerticalTextAlign = this.VerticalTextAlign,
                TypeOfData = this.TypeOfData
            };
            // copiar base
            CopyBaseTo(clone);
            return clone;
        }

        /// <summary>
        /// Retorna uma string de prévia da data atual formatada no estilo do TrackView.
        /// </summary>
        public static string GetDatePreview(int typeOfData)
        {
            // Read once, so weekday, day, month and year all come from the same instant on the
            // local clock.
            DateTime now = DateTime.Now;
            if (typeOfData == 1)
            {
                string weekDay = now.DayOfWeek switch
                {
                    DayOfWeek.Monday => "Segunda-feira",
                    DayOfWeek.Tuesday => "Terça-feira",
                    DayOfWeek.Wednesday => "Quarta-feira",
                    DayOfWeek.Thursday => "Quinta-feira",
                    DayOfWeek.Friday => "Sexta-feira",
                    DayOfWeek.Saturday => "Sábado",
                    DayOfWeek.Sunday => "Domingo",
                    _ => ""
                };

                string month = now.Month switch
                {
                    1 => "janeiro",
                    2 => "fevereiro",
                    3 => "março",
                    4 => "abril",
                    5 => "maio",
                    6 => "junho",
                    7 => "julho",
                    8 => "agosto",
                    9 => "setembro",
                    10 => "outubro",
                    11 => "novembro",
                    12 => "dezembro",
                    _ => ""
                };

                // The day is not zero-padded and the month is lowercase; a Friday the 7th in March
                // gives "Sexta-feira, 7 de março de " followed by the four-digit year.
                return weekDay + ", " + now.Day + " de " + month + " de " + now.Year;
            }
            else
            {
                // In .NET custom formats, "/" is the current culture's date separator, so the
                // short form follows the thread culture's separator.
                return now.ToString("dd/MM/yyyy");
            }
        }
    }
}
