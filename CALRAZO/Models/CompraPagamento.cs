/*
 * Maps a compraspagamentos row: one dated valor carrying its idcompras.
 */
using System;
using Dapper.Contrib.Extensions;

namespace CALRAZO.Models
{
    [Table("compraspagamentos")]
    public class CompraPagamento
    {
        [Key]
        public long id { get; set; }
        public long idcompras { get; set; }
        public DateTime dtpagamento { get; set; }
        public decimal valor { get; set; }
    }
}
