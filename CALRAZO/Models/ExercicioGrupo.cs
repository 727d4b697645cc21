/*
 * Maps an exerciciosgrupos row. quantidade is a string rather than a number, so any text fits in
 * it.
 */
using Dapper.Contrib.Extensions;

namespace CALRAZO.Models
{
    [Table("exerciciosgrupos")]
    public class ExercicioGrupo
    {
        [Key]
        public long id { get; set; }
        public long idtreinosgrupos { get; set; }
        public string descricao { get; set; }
        public string quantidade { get; set; }
        public string observacoes { get; set; }
    }
}
