using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;

namespace track.application.ViewModels.Canteen
{
    /// <summary>
    /// Linha de cardápio para monitor sem reserva (slots USA_* e itens únicos PCLASSE_INDIVIDUAL).
    /// </summary>
    public sealed class CanteenMenuBuildGridRowViewModel
    {
        /// <summary>Chave composta estável para o DataGrid (ids ordenados).</summary>
        [Key]
        public string CompositeMenuPlateIds { get; set; } = string.Empty;

        /// <summary>Data do menu.</summary>
        public DateTime Date { get; set; }

        /// <summary>Dia da semana (localizado).</summary>
        public string WeekdayDisplay => Date.ToString("dddd", CultureInfo.CurrentCulture);

        /// <summary>Número de submenu.</summary>
        public int SubmenuNumber { get; set; }

        /// <summary>Ids de plate_menu no slot (individual ou combo).</summary>
        public List<Guid> MenuPlateIds { get; set; } = new List<Guid>();

        /// <summary>Ids de canteen_plate correspondentes.</summary>
        public List<Guid> CanteenPlateIds { get; set; } = new List<Guid>();

        /// <summary>Data formatada para exibição.</summary>
        public string DateDisplay { get; set; } = string.Empty;

        /// <summary>Nomes dos pratos.</summary>
        public string Plates { get; set; } = string.Empty;

        /// <summary>Nomes dos tipos de prato.</summary>
        public string PlateTypeNames { get; set; } = string.Empty;
    }
}
