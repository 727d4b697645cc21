/*
 * Maps a dietasgrupos row. Its alimentoGrupo list is Write(false), so the AlimentoGrupo rows are
 * not saved along with it.
 */
using System.Collections.Generic;
using Dapper.Contrib.Extensions;

namespace CALRAZO.Models
{
    [Table("dietasgrupos")]
    public class DietaGrupo
    {
        [Key]
        public long id { get; set; }
        public long iddietas { get; set; }
        public string descricao { get; set; }
        [Write(false)]
        public List<AlimentoGrupo> alimentoGrupo { get; set; }
    }
}
