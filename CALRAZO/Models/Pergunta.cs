/*
 * Maps a perguntas row: a generated id, idempresas and descricao.
 */
using Dapper.Contrib.Extensions;

namespace CALRAZO.Models
{
    [Table("perguntas")]
    public class Pergunta
    {
        [Key]
        public long id { get; set; }
        public long idempresas { get; set; }
        public string descricao { get; set; }
    }
}
