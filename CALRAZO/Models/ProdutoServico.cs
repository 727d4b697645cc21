/*
 * Maps a produtosservicos row with valor, a contabilizarsessoes flag and an nrsessoes count.
 * Nothing here ties the count to the flag.
 */
using Dapper.Contrib.Extensions;

namespace CALRAZO.Models
{
    [Table("produtosservicos")]
    public class ProdutoServico
    {
        [Key]
        public long id { get; set; }
        public long idempresas { get; set; }
        public string descricao { get; set; }
        public decimal valor { get; set; }
        public bool contabilizarsessoes { get; set; }
        public int nrsessoes { get; set; }
    }
}
