using System;

namespace track.application.ViewModels.Canteen
{
    /// <summary>
    /// Linha de relatório agregado por placa/data, alinhado ao diálogo antigo de mapa.
    /// </summary>
    public sealed class CanteenDishAggregateReportRowViewModel
    {
        /// <summary>Data da reserva (dia).</summary>
        public DateTime DateReservation { get; set; }

        /// <summary>Texto de apresentação das datas agrupadas.</summary>
        public string DateDisplay { get; set; } = string.Empty;

        /// <summary>Dia da semana no mesmo idioma.</summary>
        public string WeekDay { get; set; } = string.Empty;

        /// <summary>Nome da placa.</summary>
        public string Plate { get; set; } = string.Empty;

        /// <summary>Quantidade de reservas nesse agrupamento.</summary>
        public int Total { get; set; }
    }
}
