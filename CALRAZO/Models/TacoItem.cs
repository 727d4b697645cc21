/*
 * Maps a tacoitem row: idtaco, a descricao and one decimal valor.
 */
using Dapper.Contrib.Extensions;

namespace CALRAZO.Models
{
    [Table("tacoitem")]
    public class TacoItem
    {
        [Key]
        public long id { get; set; }
        public long idtaco { get; set; }
        public string descricao { get; set; }
        public decimal valor { get; set; }
    }
}
