using System;
using System.Collections.Generic;
using track.application.Interfaces;

namespace track.application.ViewModels.Canteen
{
    /// <summary>
    /// Linha da lista demonstrativa de reservas por funcionário.
    /// </summary>
    public sealed class CanteenEmployeeReservationListRowViewModel : IHasEmployeeDisplayInfo
    {
        /// <summary>Funcionário.</summary>
        public Guid IdEmployee { get; set; }

        /// <summary>Nome do funcionário.</summary>
        public string Name { get; set; } = string.Empty;

        /// <summary>Foto resolvida para exibição.</summary>
        public string PhotoUrl { get; set; } = string.Empty;

        /// <summary>Departamento.</summary>
        public string DepartmentName { get; set; } = string.Empty;

        /// <summary>Número da reserva.</summary>
        public int Number { get; set; }

        /// <summary>Data da reserva.</summary>
        public DateTime DateReservation { get; set; }

        /// <summary>Data de criação.</summary>
        public DateTime CreatedAt { get; set; }

        /// <summary>Indica se foi cancelada.</summary>
        public bool Canceled { get; set; }

        /// <summary>Data de cancelamento, quando existir.</summary>
        public DateTime? DateCancel { get; set; }

        /// <summary>Indica check-in.</summary>
        public bool CheckIn { get; set; }

        /// <summary>Data de check-in, quando existir.</summary>
        public DateTime? DateCheckIn { get; set; }

        /// <summary>Placas do prato, no padrão das listas demonstrativas (nomes separados por ", ").</summary>
        public string Plates { get; set; } = string.Empty;

        /// <summary>IDs de todas as reservas deste funcionário na data (auditoria/bulk).</summary>
        public List<Guid> ReservationIds { get; set; } = new List<Guid>();
    }
}
