/*
 * Maps a comprasprodutos row: a generated id, idempresas and a descricao.
 */
using Dapper.Contrib.Extensions;

namespace CALRAZO.Models
{
    [Table("comprasprodutos")]
    public class CompraProduto
    {
        [Key]
        public long id { get; set; }
        public long idempresas { get; set; }
        public string descricao { get; set; }
    }
}
