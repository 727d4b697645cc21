/*
 * Maps an empresas row: a generated id, razaosocial and a pathlogo string.
 */
using Dapper.Contrib.Extensions;

namespace CALRAZO.Models
{
    [Table("empresas")]
    public class Empresa
    {
        [Key]
        public long id { get; set; }
        public string razaosocial { get; set; }
        public string pathlogo { get; set; }
    }
}
