/*
 * Maps a respostas row carrying idperguntas and a descricao.
 */
using Dapper.Contrib.Extensions;

namespace CALRAZO.Models
{
    [Table("respostas")]
    public class Resposta
    {
        [Key]
        public long id { get; set; }
        public long idperguntas { get; set; }
        public string descricao { get; set; }
    }
}
