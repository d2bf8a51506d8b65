using System;
using System.Collections.Generic;

namespace track.application.ViewModels.Canteen
{
    /// <summary>
    /// Linha de cardápio para seleção em reservas (slots USA_SINGLE / USA_COMPONENTS ou item único modo INDIVIDUAL).
    /// </summary>
    public sealed class CanteenMenuReservationSlotViewModel
    {
        /// <summary>Chave composta do slot (ids ordenados).</summary>
        public string CompositeMenuPlateIds { get; set; } = string.Empty;

        /// <summary>Data do menu.</summary>
        public DateTime Date { get; set; }

        /// <summary>Número de submenu.</summary>
        public int SubmenuNumber { get; set; }

        /// <summary>Ids de plate_menu na função.</summary>
        public List<Guid> MenuPlateIds { get; set; } = new List<Guid>();

        /// <summary>Data formatada.</summary>
        public string DateDisplay { get; set; } = string.Empty;

        /// <summary>Nomes dos pratos.</summary>
        public string Plates { get; set; } = string.Empty;

        /// <summary>Nomes dos tipos de prato (composite).</summary>
        public string PlateTypeNames { get; set; } = string.Empty;

        /// <summary>Reserva existente para esta função (ids), vazio se disponível.</summary>
        public List<Guid> ReservationIds { get; set; } = new List<Guid>();

        /// <summary>Já reservado.</summary>
        public bool Reserved { get; set; }

        /// <summary>Já com check-in (normalmente desabilitado em disponíveis).</summary>
        public bool CheckIn { get; set; }

        /// <summary>Config do colaborador.</summary>
        public bool OnlyOnePlateType { get; set; }

        /// <summary>Para combos: permite desmarcar componentes individuais.</summary>
        public bool AllowSelectIndividualPlates { get; set; }

        /// <summary>Exige reserva na semana anterior.</summary>
        public bool ReservationsNeedToBeInWeekBefore { get; set; }

        /// <summary>Dia da semana limite.</summary>
        public int DayOfWeekUntilAllowReservation { get; set; }

        /// <summary>Mínimo de dias para reservar.</summary>
        public int MinNumberDaysToMakeReservation { get; set; }

        /// <summary>Mínimo de dias para cancelar.</summary>
        public int MinNumberOfDaysToCancel { get; set; }

        /// <summary>Horário inicial do período.</summary>
        public DateTime StartTime { get; set; }

        /// <summary>Horário final do período.</summary>
        public DateTime EndTime { get; set; }
    }
}
