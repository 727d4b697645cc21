/*
 * Maps a comprasitens row with qtd and valor, which are never multiplied or totalled here.
 */
using Dapper.Contrib.Extensions;

namespace CALRAZO.Models
{
    [Table("comprasitens")]
    public class CompraItem
    {
        [Key]
        public long id { get; set; }
        public long idcompras { get; set; }
        public long idcomprasprodutos { get; set; }
        public decimal qtd { get; set; }
        public decimal valor { get; set; }
    }
}
