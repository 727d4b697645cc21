/*
 * Maps a clientesfinanceiro row. idmetodospagamento is nullable, so a row may carry no payment
 * method id, while the other fields default to zero or DateTime.MinValue when unset.
 */
using System;
using Dapper.Contrib.Extensions;

namespace CALRAZO.Models
{
    [Table("clientesfinanceiro")]
    public class ClienteFinanceiro
    {
        [Key]
        public long id { get; set; }
        public long idclientes { get; set; }
        public long? idmetodospagamento { get; set; }
        public DateTime dtrecebimento { get; set; }
        public decimal valor { get; set; }
        public decimal valorfinal { get; set; }
    }
}
