/*
 * Maps one row of the alimentosgrupos table for Dapper.Contrib: id is the [Key] column, so the
 * database supplies it on insert, and each other property is read and written as a column of the
 * same name. The decimals are stored as given, and nothing here derives them from one another.
 */
using Dapper.Contrib.Extensions;

namespace CALRAZO.Models
{
    [Table("alimentosgrupos")]
    public class AlimentoGrupo
    {
        [Key]
        public long id { get; set; }
        public long iddietasgrupos { get; set; }
        public string descricao { get; set; }
        public string quantidade { get; set; }
        public string substituicoes { get; set; }
        public decimal carboidratos1g { get; set; }
        public decimal proteinas1g { get; set; }
        public decimal gorduras1g { get; set; }
        public decimal kcals1g { get; set; }
        public decimal carboidratos { get; set; }
        public decimal proteinas { get; set; }
        public decimal gorduras { get; set; }
        public decimal kcals { get; set; }
    }
}
