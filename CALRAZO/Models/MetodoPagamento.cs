/*
 * Maps a metodospagamento row. percentualdesconto is a stored decimal that is not applied to any
 * value here.
 */
using Dapper.Contrib.Extensions;

namespace CALRAZO.Models
{
    [Table("metodospagamento")]
    public class MetodoPagamento
    {
        [Key]
        public long id { get; set; }
        public long idempresas { get; set; }
        public string descricao { get; set; }
        public decimal percentualdesconto { get; set; }
    }
}
