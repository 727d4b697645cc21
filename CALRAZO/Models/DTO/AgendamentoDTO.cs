/*
 * Plain class with no Dapper.Contrib attributes, holding two ids, a nome and two dates.
 */
using System;

namespace CALRAZO.Models.DTO
{
    public class AgendamentoDTO
    {
        public long id { get; set; }
        public long idclientes { get; set; }
        public string nome { get; set; }
        public DateTime dtinicial { get; set; }
        public DateTime dtfinal { get; set; }
    }
}
