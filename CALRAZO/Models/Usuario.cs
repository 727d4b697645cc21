/*
 * Maps a usuarios row. ativo is a string rather than a bool, and token is stored like any other
 * column.
 */
using Dapper.Contrib.Extensions;

namespace CALRAZO.Models
{
    [Table("usuarios")]
    public class Usuario
    {
        [Key]
        public long id { get; set; }
        public long idempresas { get; set; }
        public string nome { get; set; }
        public string usuario { get; set; }
        public string senha { get; set; }
        public string ativo { get; set; }
        public string token { get; set; }
    }
}
