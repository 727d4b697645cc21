/*
 * Maps a treinosgrupos row. The exerciciogrupo list is Write(false), so it is not saved along with
 * the group.
 */
using System.Collections.Generic;
using Dapper.Contrib.Extensions;

namespace CALRAZO.Models
{
    [Table("treinosgrupos")]
    public class TreinoGrupo
    {
        [Key]
        public long id { get; set; }
        public long idtreinos { get; set; }
        public string descricao { get; set; }
        [Write(false)]
        public List<ExercicioGrupo> exerciciogrupo { get; set; }
    }
}
