/*
 * Maps a compras row in which valor and valorpago are independent stored amounts. The
 * CompraFornecedor object is Write(false), so only idcomprasfornecedores is saved.
 */
using System;
using Dapper.Contrib.Extensions;

namespace CALRAZO.Models
{
    [Table("compras")]
    public class Compra
    {
        [Key]
        public long id { get; set; }
        public long idempresas { get; set; }
        public long idcomprasfornecedores { get; set; }
        public DateTime dtcompra { get; set; }
        public decimal valor { get; set; }
        public decimal valorpago { get; set; }
        [Write(false)]
        public CompraFornecedor fornecedor { get; set; }
    }
}
