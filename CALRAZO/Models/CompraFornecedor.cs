/*
 * Maps a comprasfornecedores row: a generated id, idempresas and razaosocial.
 */
using Dapper.Contrib.Extensions;

namespace CALRAZO.Models
{
    [Table("comprasfornecedores")]
    public class CompraFornecedor
    {
        [Key]
        public long id { get; set; }
        public long idempresas { get; set; }
        public string razaosocial { get; set; }
    }
}
