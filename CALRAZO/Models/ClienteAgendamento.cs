/*
 * Maps a clientesagendamentos row with its dtinicial and dtfinal. The
 * ClienteAgendamentoProdutoServico sequence is Write(false), so it is never stored with the row
 * and stays null unless code fills it.
 */
using System;
using System.Collections.Generic;
using Dapper.Contrib.Extensions;

namespace CALRAZO.Models
{
    [Table("clientesagendamentos")]
    public class ClienteAgendamento
    {
        [Key]
        public long id { get; set; }
        public long idclientes { get; set; }
        public DateTime dtinicial { get; set; }
        public DateTime dtfinal { get; set; }
        [Write(false)]
        public IEnumerable<ClienteAgendamentoProdutoServico> clienteAgendamentoProdutoServico { get; set; }
    }
}
