/*
 * Maps an imc row with a decimal span from valorinicial to valorfinal, a descricao and a cor
 * string.
 */
using Dapper.Contrib.Extensions;

namespace CALRAZO.Models
{
    [Table("imc")]
    public class Imc
    {
        [Key]
        public long id { get; set; }
        public decimal valorinicial { get; set; }
        public decimal valorfinal { get; set; }
        public string descricao { get; set; }
        public string cor { get; set; }
    }
}
