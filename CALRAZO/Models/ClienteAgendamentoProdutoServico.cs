/*
 * Maps a clientesagendamentosprodutosservicos row whose valor, desconto and valorfinal are
 * separate stored decimals, since nothing here computes valorfinal. The attached ProdutoServico is
 * Write(false) and is not saved.
 */
using Dapper.Contrib.Extensions;

namespace CALRAZO.Models
{
    [Table("clientesagendamentosprodutosservicos")]
    public class ClienteAgendamentoProdutoServico
    {
        [Key]
        public long id { get; set; }
        public long idclientesagendamentos { get; set; }
        public long idprodutosservicos { get; set; }
        public decimal valor { get; set; }
        public decimal desconto { get; set; }
        public decimal valorfinal { get; set; }
        public bool sessaoinicial { get; set; }
        [Write(false)]
        public ProdutoServico produtoServico { get; set; }
    }
}
