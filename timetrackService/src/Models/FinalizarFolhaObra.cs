using System.Collections.Generic;

namespace timetrackService.Models
{
    /// <summary>
    /// The body posted to the Eticadata URLFinish call that closes a work sheet: the sheet and its
    /// order document, the sector's state code, the machine cost and one labour line per employee.
    /// </summary>
    public class FinalizarFolhaObra
    {
        public string codSeccao { get; set; }
        public string codExercicio { get; set; }
        public int numDoc { get; set; }
        public string tipoDoc { get; set; }
        public string codSeccao_encomenda { get; set; }
        public string codExercicio_encomenda { get; set; }
        public int numDoc_encomenda { get; set; }
        public string tipoDoc_encomenda { get; set; }
        public string CA_estado { get; set; }
        public string custoMaquina { get; set; }
        public List<FinalizarFolhaObraLines> linesMaoObra { get; set; }
    }

    /// <summary>One labour line of a closed work sheet: the employee, the labour cost and the hours.</summary>
    public class FinalizarFolhaObraLines
    {
        public string codFuncionario { get; set; }
        public string custoMaoObra { get; set; }
        public string quantidadeTempo { get; set; }
    }
}
