/*
 * Maps a treinos row. empresa and the treinogrupo list are Write(false), so saving a Treino writes
 * neither, and each TreinoGrupo is saved separately.
 */
using System.Collections.Generic;
using Dapper.Contrib.Extensions;

namespace CALRAZO.Models
{
    [Table("treinos")]
    public class Treino
    {
        [Key]
        public long id { get; set; }
        public long idempresas { get; set; }
        public string descricao { get; set; }
        [Write(false)]
        public Empresa empresa { get; set; }
        [Write(false)]
        public List<TreinoGrupo> treinogrupo { get; set; }
    }
}
