/*
 * Maps a clientesperguntasrespostas row. idrespostas is nullable, so a row can hold an observacao
 * with no Resposta id.
 */
using Dapper.Contrib.Extensions;

namespace CALRAZO.Models
{
    [Table("clientesperguntasrespostas")]
    public class ClientePerguntaResposta
    {
        [Key]
        public long id { get; set; }
        public long idclientes { get; set; }
        public long idperguntas { get; set; }
        public long? idrespostas { get; set; }
        public string observacao { get; set; }
    }
}
