/*
 * Plain class with no Dapper.Contrib attributes that groups a Cliente, one ClienteHistorico, a
 * sequence of them and three decimals. Nothing here computes the decimals or keeps
 * idultimohistorico matched to ultimohistorico.
 */
using System.Collections.Generic;

namespace CALRAZO.Models.DTO
{
    public class ClienteEstatisticaDTO
    {
        public long idclientes { get; set; }
        public long idultimohistorico { get; set; }
        public decimal pesoideal { get; set; }
        public decimal metapeso { get; set; }
        public decimal pesoidealajustado { get; set; }
        public Cliente cliente { get; set; }
        public ClienteHistorico ultimohistorico { get; set; }
        public IEnumerable<ClienteHistorico> clientehistoricos { get; set; }
    }
}
